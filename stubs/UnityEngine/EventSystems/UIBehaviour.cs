// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI widgets.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
