// Stand-in only: the part of Unity's player that the host program and the tests drive: the frame loop
// and its messages (found by name through reflection, private and base-private ones included),
// activation, coroutines, destruction at the frame's end, scenes, the Resources registry, stand-in web
// handlers, key presses and touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> _Objects = new List<GameObject>();
        internal static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
        internal static readonly List<Object> _PendingDestroy = new List<Object>();
        internal static int _Suspend;  // while > 0 (scene build, cloning) activation messages wait
        internal static string _ActiveScene = "";
        static readonly List<AsyncOperation> _Loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> _Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> _Resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Func<string, byte[], byte[]>> _WebHandlers = new Dictionary<string, Func<string, byte[], byte[]>>();
        static readonly Dictionary<(Type, string), MethodInfo> _Messages = new Dictionary<(Type, string), MethodInfo>();
        static string _PendingScene;
        static bool _Busy;  // inside a frame or a scene load: scene loads wait for the frame's end

        public static bool QuitRequested { get; internal set; }
        public static List<string> OpenedUrls { get; } = new List<string>();

        // As a quit and a fresh start: destroys every object (DontDestroyOnLoad ones too), running
        // OnDestroy; saves PlayerPrefs; clears the active scene, coroutines, Time and input; reloads
        // PlayerPrefs from its folder. The registries stay.
        public static void Reset()
        {
            foreach (var go in _Objects.ToArray())
                foreach (var c in go._Components.ToArray()) if (c._On) Send(c, "OnApplicationQuit");
            foreach (var go in _Objects.ToArray()) if ((object)go._Transform._Parent == null && !go._Asset) DestroyNow(go);
            _Objects.Clear();
            _Coroutines.Clear();
            _PendingDestroy.Clear();
            _Loads.Clear();
            _PendingScene = null;
            _Busy = false;
            _Suspend = 0;
            PlayerPrefs.Save();
            _ActiveScene = "";
            Time.Clear();
            Input.Clear();
            QuitRequested = false;
            OpenedUrls.Clear();
            Social.Active = null;
            AudioListener.pause = false;
            Application.ClearLogHandlers();
            PlayerPrefs.Load();
        }

        // One frame: Start for enabled behaviours not yet started; Update; coroutines; Start for those
        // made since; the enabled Animators' states; LateUpdate; OnAnimatorIK on objects with an
        // Animator; objects destroyed during the frame go away; a scene asked for is loaded; key
        // presses are cleared.
        public static void Frame(float deltaTime = 1f / 30f)
        {
            _Busy = true;
            try
            {
                Input.BeginFrame();
                Time.Advance(deltaTime);
                ProcessDestroys();
                Action<Component> start = c => { c._Started = true; Send(c, "Start"); };
                ForEachOn(c => !c._Started, start);
                ForEachOn(c => c._Started, c => Send(c, "Update"));
                foreach (var co in _Coroutines.ToArray()) if (!co._Done && co.Ready) co.Step();
                _Coroutines.RemoveAll(co => co._Done);
                ForEachOn(c => !c._Started, start);
                ForEachOn(c => c is Animator, c => ((Animator)c).Update(Time.deltaTime));
                ForEachOn(c => c._Started, c => Send(c, "LateUpdate"));
                foreach (var go in _Objects.ToArray())
                    if (go._Components.Exists(c => c._On && c is Animator))
                        foreach (var c in go._Components.ToArray()) if (c._On && c._Started) Send(c, "OnAnimatorIK");
                ProcessDestroys();
                foreach (var op in _Loads.ToArray())
                {
                    if (op._Frames++ == 0) op.progress = 0.9f;
                    else
                    {
                        _Loads.Remove(op);
                        Load(op._Scene);
                        op.progress = 1f;
                        op.isDone = true;
                    }
                }
                if (_PendingScene != null)
                {
                    var scene = _PendingScene;
                    _PendingScene = null;
                    Load(scene);
                }
            }
            finally
            {
                _Busy = false;
                Input.EndFrame();
            }
        }

        // Frames until `seconds` of unscaled time have passed.
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0f; t < seconds - deltaTime * 0.001f; t += deltaTime) Frame(deltaTime);
        }

        public static void RegisterScene(string name, Action build) { _Scenes[name] = build; }

        // Resources.Load answers this asset; a GameObject becomes a prefab (see NewPrefab).
        public static void RegisterResource(string path, Object asset)
        {
            _Resources[path] = asset;
            if (asset is GameObject go)
            {
                go._Transform.root._GameObject._Asset = true;
                RefreshTree(go._Transform.root._GameObject);
            }
        }

        // A GameObject standing for a prefab asset: outside every scene (never active there, so it gets
        // no messages), kept across scene loads and Reset. Children parented to it and components added
        // to it belong to the prefab; Instantiate makes live copies.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name) { _Asset = true };
            _Objects.Remove(go);
            return go;
        }

        // A handler registered again for the same prefix replaces the old one.
        public static void RegisterWebHandler(string urlPrefix, Func<string, byte[], byte[]> handler) { _WebHandlers[urlPrefix] = handler; }

        // The handler with the longest prefix of url, or null.
        public static Func<string, byte[], byte[]> FindWebHandler(string url)
        {
            string best = null;
            foreach (var prefix in _WebHandlers.Keys)
                if (url != null && url.StartsWith(prefix, StringComparison.Ordinal) && (best == null || prefix.Length > best.Length)) best = prefix;
            return best == null ? null : _WebHandlers[best];
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.Touch(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        internal static Object FindResource(string path) => path != null && _Resources.TryGetValue(path, out var asset) ? asset : null;

        internal static void LoadScene(string name)
        {
            if (!_Scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            else if (_Busy) _PendingScene = name;
            else Load(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return null;
            }
            var op = new AsyncOperation(name);
            _Loads.Add(op);
            return op;
        }

        // Destroys the objects not kept with DontDestroyOnLoad, builds the scene, then wakes its objects.
        static void Load(string name)
        {
            bool busy = _Busy;
            _Busy = true;
            try
            {
                foreach (var go in _Objects.ToArray())
                    if ((object)go._Transform._Parent == null && !go._Asset && !go._DontDestroy) DestroyNow(go);
                _Objects.RemoveAll(go => go.IsAsset);
                _ActiveScene = name;
                Time.LevelLoaded();
                _Suspend++;
                try { _Scenes[name](); }
                finally { _Suspend--; }
                foreach (var go in _Objects.ToArray()) if ((object)go._Transform._Parent == null) RefreshTree(go);
            }
            finally { _Busy = busy; }
        }

        static void ForEachOn(Func<Component, bool> condition, Action<Component> action)
        {
            foreach (var go in _Objects.ToArray())
                foreach (var c in go._Components.ToArray()) if (c._On && condition(c)) action(c);
        }

        // Calls the message method of that name if the component's class (or a base) declares one.
        internal static void Send(Component c, string message)
        {
            var m = FindMessage(c.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, message == "OnAnimatorIK" && m.GetParameters().Length == 1 ? new object[] { 0 } : null);
                if (result is IEnumerator routine && c is MonoBehaviour b) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (_Messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var p = m.GetParameters();
                    if (m.Name == name && !m.IsGenericMethod && (p.Length == 0 || name == "OnAnimatorIK" && p.Length == 1 && p[0].ParameterType == typeof(int)))
                    {
                        found = m;
                        break;
                    }
                }
            return _Messages[(type, name)] = found;
        }

        // Brings the component's messages in line with its state: Awake once its object is active, then
        // OnEnable/OnDisable as it becomes enabled and active or stops being so.
        internal static void Refresh(Component c)
        {
            if (_Suspend > 0 || c._Destroyed || c._Dying || c._GameObject._Dying) return;
            bool active = c._GameObject.activeInHierarchy;
            if (active && !c._Awoken)
            {
                c._Awoken = true;
                Send(c, "Awake");
                if (c._Destroyed || c._Dying) return;
                active = c._GameObject.activeInHierarchy;
            }
            bool on = active && c._Awoken && (!(c is Behaviour b) || b.enabled);
            if (on != c._On)
            {
                c._On = on;
                Send(c, on ? "OnEnable" : "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) StopCoroutines(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (_Suspend > 0) return;
            foreach (var c in go._Components.ToArray()) Refresh(c);
            foreach (var child in go._Transform._Children.ToArray()) RefreshTree(child._GameObject);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in _Coroutines) if (ReferenceEquals(co._Owner, owner)) co.Stop();
        }

        static void ProcessDestroys()
        {
            while (_PendingDestroy.Count > 0)
            {
                var list = _PendingDestroy.ToArray();
                _PendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        // Destroys at once: a GameObject with its children and components (OnDisable, then OnDestroy for
        // those that woke), a component, or an asset.
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o._Destroyed || o._Dying) return;
            if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            o._Dying = true;
            if (o is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (var g in tree) g._Dying = true;
                foreach (var g in tree) foreach (var c in g._Components.ToArray()) Kill(c);
                foreach (var g in tree)
                {
                    g._Destroyed = true;
                    foreach (var c in g._Components) c._Destroyed = true;
                }
                go._Transform.Attach(null);
                _Objects.RemoveAll(g => g._Destroyed);
            }
            else if (o is Component c)
            {
                Kill(c);
                c._GameObject._Components.Remove(c);
            }
            o._Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (var child in go._Transform._Children) Collect(child._GameObject, tree);
        }

        static void Kill(Component c)
        {
            c._Dying = true;
            if (c._On)
            {
                c._On = false;
                Send(c, "OnDisable");
            }
            if (c._Awoken) Send(c, "OnDestroy");
            if (c is MonoBehaviour mb) StopCoroutines(mb);
        }
    }
}
