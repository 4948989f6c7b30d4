// Stand-in for Unity's UnityEngine.Rigidbody: its flags; no physics engine moves it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) { }
    }
}
