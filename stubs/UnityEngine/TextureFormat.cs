// Stand-in for Unity's UnityEngine.TextureFormat (the format used, Unity's value).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
