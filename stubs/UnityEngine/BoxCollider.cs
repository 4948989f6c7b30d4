// Stand-in for Unity's UnityEngine.BoxCollider: its shape data only.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }
}
