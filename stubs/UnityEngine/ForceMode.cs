// Stand-in for Unity's UnityEngine.ForceMode (the mode used, Unity's value).
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }
}
