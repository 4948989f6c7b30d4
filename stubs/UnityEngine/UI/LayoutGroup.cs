// Stand-in for Unity's UnityEngine.UI.LayoutGroup: the base of the layout components; no layout.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
