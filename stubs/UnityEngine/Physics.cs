// Stand-in for Unity's UnityEngine.Physics. There is no physics world, so every line is clear.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
    }
}
