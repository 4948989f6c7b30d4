// Stand-in for Unity's UnityEngine.Collision: what a collision message tells; no physics makes one.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
