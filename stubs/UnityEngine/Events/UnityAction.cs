// Stand-in for Unity's UnityEngine.Events.UnityAction: a listener with no argument.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
