// Stand-in for Unity's UnityEngine.RigidbodyConstraints (the value used, Unity's).
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        FreezeAll = 126
    }
}
