// Stand-in for Unity's UnityEngine.CapsuleCollider: its shape data only.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2;
    }
}
