// Stand-in for Unity's UnityEngine.Light: its settings; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
    }
}
