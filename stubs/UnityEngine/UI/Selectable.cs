// Stand-in for Unity's UnityEngine.UI.Selectable: the base of the interactive widgets.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool _Interactable = true;

        public bool interactable { get { return _Interactable; } set { _Interactable = value; } }
    }
}
