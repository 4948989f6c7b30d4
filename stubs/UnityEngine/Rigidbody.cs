// Stand-in for Unity's UnityEngine.Rigidbody: its flags and velocity; no physics engine moves it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        // Impulse and VelocityChange change the velocity at once; Force and Acceleration as over
        // one physics step (0.02 s).
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float k = mode == ForceMode.Impulse || mode == ForceMode.Force ? 1 / mass : 1;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) k *= 0.02f;
            velocity = velocity + force * k;
        }
    }
}
