// Stand-in for Unity's UnityEngine.Shader: a named shader; property ids are hashes of the names.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static int PropertyToID(string name) { return Animator.StringToHash(name); }

        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
