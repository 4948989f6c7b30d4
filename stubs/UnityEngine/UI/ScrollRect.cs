// Stand-in for Unity's UnityEngine.UI.ScrollRect: keeps the scroll position (1 = top).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] float _VerticalNormalizedPosition = 1;

        public float verticalNormalizedPosition
        {
            get { return _VerticalNormalizedPosition; }
            set { _VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}
