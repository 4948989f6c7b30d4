// Stand-in for Unity's UnityEngine.Component: a part of a GameObject, with the GameObject's lookups.
namespace UnityEngine
{
    public class Component : Object
    {
        internal static GameObject _NextOwner;  // the GameObject a component being added belongs to
        internal GameObject _GameObject;
        internal bool _Awoken;
        internal bool _On;  // OnEnable was sent and OnDisable not since
        internal bool _Started;

        public Component() { _GameObject = _NextOwner; }

        public GameObject gameObject => _GameObject;
        public Transform transform => _GameObject?._Transform;

        public T GetComponent<T>() => _GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _GameObject.GetComponentsInChildren<T>(includeInactive);
    }
}
