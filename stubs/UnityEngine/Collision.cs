// Stand-in for Unity's UnityEngine.Collision: what a collision message tells; no physics makes one.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; }
    }
}
