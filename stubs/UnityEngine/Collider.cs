// Stand-in for Unity's UnityEngine.Collider: a component with its own enabled flag; no physics.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool _Enabled = true;

        public bool enabled { get { return _Enabled; } set { _Enabled = value; } }
    }
}
