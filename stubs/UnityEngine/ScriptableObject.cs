// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset outside any GameObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(System.Type type)
        {
            var o = (ScriptableObject)System.Activator.CreateInstance(type, true);
            o._Name = "";
            return o;
        }
    }
}
