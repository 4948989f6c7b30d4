// Replacement of the Skill framework's Cache: a pool of instances per prefab. Spawn reuses an instance
// put back with Destroy (which deactivates it and raises Cached on its hub) or makes a new one.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.Managers
{
    public static class Cache
    {
        private static readonly Dictionary<GameObject, GameObject> _PrefabOf = new Dictionary<GameObject, GameObject>();
        private static readonly Dictionary<GameObject, Stack<GameObject>> _Free = new Dictionary<GameObject, Stack<GameObject>>();

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, bool active)
        {
            GameObject obj = null;
            Stack<GameObject> free;
            if (_Free.TryGetValue(prefab, out free))
                while (obj == null && free.Count > 0) obj = free.Pop();
            if (obj == null)
            {
                obj = Object.Instantiate(prefab);
                _PrefabOf[obj] = prefab;
            }
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(active);
            return obj;
        }

        /// <summary> Puts a spawned object back in the pool; other objects are destroyed. </summary>
        public static void Destroy(GameObject obj)
        {
            GameObject prefab;
            if (obj == null) return;
            if (!_PrefabOf.TryGetValue(obj, out prefab) || prefab == null)
            {
                _PrefabOf.Remove(obj);
                Object.Destroy(obj);
                return;
            }
            Stack<GameObject> free;
            if (!_Free.TryGetValue(prefab, out free)) _Free[prefab] = free = new Stack<GameObject>();
            if (free.Contains(obj)) return;
            var hub = obj.GetComponent<EventManager>();
            if (hub != null) hub.RaiseCached(obj, new CacheEventArgs());
            obj.SetActive(false);
            free.Push(obj);
        }
    }
}
