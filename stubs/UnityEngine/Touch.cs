// Stand-in for Unity's UnityEngine.Touch: a finger on the screen in one frame.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }
}
