// Stand-in for Unity's UnityEngine.GameObject: components (the Transform first), activation with
// OnEnable/OnDisable down the hierarchy, lookups matching base classes and interfaces, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _Components = new List<Component>();
        internal Transform _Transform;
        internal bool _ActiveSelf = true;
        internal bool _DontDestroy;
        internal bool _Asset;  // a prefab: outside every scene

        public GameObject(string name)
        {
            _Name = name ?? "New Game Object";
            _Transform = (Transform)AddRaw(typeof(Transform));
            EngineHost._Objects.Add(this);
        }

        public Transform transform => _Transform;
        public GameObject gameObject => this;
        public bool activeSelf => _ActiveSelf;

        public bool activeInHierarchy =>
            _ActiveSelf && !_Asset && !_Destroyed && ((object)_Transform._Parent == null || _Transform._Parent._GameObject.activeInHierarchy);

        internal bool IsAsset => _Transform.root._GameObject._Asset;

        public void SetActive(bool value)
        {
            if (_ActiveSelf == value) return;
            _ActiveSelf = value;
            EngineHost.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(_Transform is RectTransform))
                {
                    var r = (RectTransform)AddRaw(typeof(RectTransform));
                    _Components.Remove(r);
                    _Components[0] = r;
                    _Transform.MoveTo(r);
                    _Transform = r;
                }
                // An existing Transform is returned here, while Unity logs an error and returns
                // null when asked to add a second Transform.
                return _Transform;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!rc._Type.IsAbstract && (object)GetComponent(rc._Type) == null) AddComponent(rc._Type);
            var c = AddRaw(componentType);
            EngineHost.Refresh(c);
            return c;
        }

        internal Component AddRaw(Type type)
        {
            var previous = Component._NextOwner;
            Component._NextOwner = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Component._NextOwner = previous; }
            _Components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _Components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in _Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in _Components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // This object always, then its children depth first (inactive ones only when asked).
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            // The object's own components are collected even when it is inactive; Unity leaves out
            // components of every inactive object, this one included, unless includeInactive is
            // true.
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            foreach (var c in go._Components) if (c is T t) found.Add(t);
            foreach (var child in go._Transform._Children)
                if (includeInactive || child._GameObject.activeInHierarchy) Collect(child._GameObject, includeInactive, found);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method of that name (with the value when it takes one) on every script of this object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in _Components.ToArray())
                {
                    var m = c is MonoBehaviour ? Receiver(c.GetType(), methodName, value) : null;
                    if (m == null) continue;
                    received = true;
                    try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo Receiver(Type type, string name, object value)
        {
            MethodInfo none = null;
            for (var t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethod) continue;
                    var p = m.GetParameters();
                    if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) return m;
                    if (p.Length == 0 && none == null) none = m;
                }
            return none;
        }
    }
}
