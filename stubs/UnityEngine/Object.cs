// Stand-in for Unity's UnityEngine.Object: name, equality with null once destroyed, Destroy (at the
// frame's end), DontDestroyOnLoad, FindObjectsOfType and Instantiate, which clones like Unity's
// serialization: public and [SerializeField] fields copied, references inside the clone remapped.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string _Name;
        internal bool _Destroyed;
        internal bool _Dying;

        public string name
        {
            get { var c = this as Component; return (object)c == null ? _Name : c._GameObject?._Name; }
            set { var c = this as Component; if ((object)c == null) _Name = value; else c._GameObject._Name = value; }
        }

        internal static bool Alive(Object o) => (object)o != null && !o._Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !Alive(b);
            if ((object)b == null) return !Alive(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj)
        {
            if (Alive(obj) && !EngineHost._PendingDestroy.Contains(obj)) EngineHost._PendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?._GameObject;
            // A child object marks its root here; Unity acts only on root objects and logs a
            // warning for any other, leaving it to be unloaded.
            if ((object)go != null) go.transform.root.gameObject._DontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            // Only components are searched, so FindObjectsOfType<GameObject>() gives an empty
            // array here, whereas Unity returns the active GameObjects.
            foreach (var go in EngineHost._Objects)
                if (go.activeInHierarchy)
                    foreach (var c in go._Components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // The game instantiates GameObjects only.
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Clone(original as GameObject, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)(Object)Clone(original as GameObject, true, position, rotation);

        static GameObject Clone(GameObject source, bool place, Vector3 position, Quaternion rotation)
        {
            // A component passed to Instantiate arrives here as null and throws, whereas Unity
            // clones the component's whole GameObject and returns the matching component of the
            // clone.
            if (!Alive(source)) throw new System.ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            EngineHost._Suspend++;
            try
            {
                var pairs = new List<KeyValuePair<object, object>>();
                root = CloneTree(source, map, pairs);
                root._Name = source._Name + "(Clone)";
                foreach (var p in pairs) CopyInto(p.Key, p.Value, map);
                Transform from = source._Transform, to = root._Transform;
                to._LocalPosition = place ? position : from.position;
                to._LocalRotation = place ? rotation : from.rotation;
            }
            finally { EngineHost._Suspend--; }
            EngineHost.RefreshTree(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<object, object>> pairs)
        {
            var go = new GameObject(source._Name) { _ActiveSelf = source._ActiveSelf };
            if (source._Transform is RectTransform) go.AddComponent(typeof(RectTransform));
            map[source] = go;
            foreach (var c in source._Components)
            {
                var copy = c is Transform ? go._Transform : go.AddRaw(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<object, object>(c, copy));
            }
            foreach (var child in source._Transform._Children) CloneTree(child._GameObject, map, pairs)._Transform.Attach(go._Transform);
            return go;
        }

        static readonly Dictionary<System.Type, List<FieldInfo>> _Fields = new Dictionary<System.Type, List<FieldInfo>>();
        static readonly object Skip = new object();

        // The fields Unity would serialize: instance, public or [SerializeField], not readonly or [NonSerialized].
        static List<FieldInfo> Fields(System.Type type)
        {
            if (_Fields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(System.ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(System.NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        if (!type.IsValueType || !Plain(f.FieldType)) list.Add(f);
            return _Fields[type] = list;
        }

        static bool Plain(System.Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);

        static void CopyInto(object source, object target, Dictionary<object, object> map)
        {
            foreach (var f in Fields(source.GetType()))
            {
                var v = Copy(f.GetValue(source), map);
                if (v != Skip) f.SetValue(target, v);
            }
        }

        static object New(System.Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
                ? System.Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = value.GetType();
            if (Plain(t)) return value;
            if (value is System.Delegate d)
            {
                // Delegates are carried over with their targets remapped; Unity does not serialize
                // delegate fields, so a clone's keep their constructed values.
                System.Delegate result = null;
                foreach (var part in d.GetInvocationList())
                    result = System.Delegate.Combine(result, part.Target is Object target && map.TryGetValue(target, out var to)
                        ? System.Delegate.CreateDelegate(part.GetType(), to, part.Method) : part);
                return result;
            }
            if (t.IsValueType) { CopyInto(value, value, map); return value; }
            if (map.TryGetValue(value, out var done)) return done;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var a = (System.Array)value;
                var c = System.Array.CreateInstance(t.GetElementType(), a.Length);
                map[value] = c;
                for (int i = 0; i < a.Length; i++) { var v = Copy(a.GetValue(i), map); if (v != Skip) c.SetValue(v, i); }
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)System.Activator.CreateInstance(t);
                map[value] = l;
                foreach (var e in (IList)value) { var v = Copy(e, map); l.Add(v == Skip ? null : v); }
                return l;
            }
            if (t.IsArray || (t.Namespace ?? "").StartsWith("System")) return Skip;
            // Any other class is deep-copied whether or not it is marked [Serializable]; Unity
            // copies only serializable classes, so other fields of a clone keep the values its own
            // construction gave them.
            var copy = New(t);
            map[value] = copy;
            CopyInto(value, copy, map);
            return copy;
        }
    }
}
