// Stand-in for Unity's UnityEngine.Shader: a shader asset; property ids are hashes of the names.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static int PropertyToID(string name) { return Animator.StringToHash(name); }
    }
}
