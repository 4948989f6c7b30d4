// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup: an empty component (no layout is done).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
    }
}
