// Stand-in for Unity's UnityEngine.Rect: a 2D rectangle, only passed to calls that read nothing of it.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }
}
