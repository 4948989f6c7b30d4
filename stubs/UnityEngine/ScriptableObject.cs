// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset outside any GameObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)System.Activator.CreateInstance(typeof(T), true);
            o._Name = "";
            return o;
        }

        // A copy with the same field values, as Unity makes of an asset's behaviours for each user.
        internal ScriptableObject Copy() { return (ScriptableObject)MemberwiseClone(); }
    }
}
