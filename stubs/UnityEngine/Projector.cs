// Stand-in for Unity's UnityEngine.Projector: its material and field of view; nothing is drawn.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
        public Material material;
        public float fieldOfView = 60;
    }
}
