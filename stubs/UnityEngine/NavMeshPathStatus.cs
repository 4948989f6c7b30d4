// Stand-in for Unity's UnityEngine.NavMeshPathStatus.
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }
}
