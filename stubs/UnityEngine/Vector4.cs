// Stand-in for Unity's UnityEngine.Vector4: a shader parameter. No shader reads it, and the game reads
// back only x and y, so z and w are not kept.
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;

        public static Vector4 zero => default(Vector4);

        public static implicit operator Vector4(Vector3 v) => new Vector4 { x = v.x, y = v.y };
    }
}
