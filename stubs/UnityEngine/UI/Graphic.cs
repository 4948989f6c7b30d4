// Stand-in for Unity's UnityEngine.UI.Graphic: a widget's colour and rect; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color _Color = Color.white;

        public virtual Color color { get { return _Color; } set { _Color = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
