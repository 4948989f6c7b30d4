// Stand-in for Unity's UnityEngine.TextureFormat (the formats used, Unity's values).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }
}
