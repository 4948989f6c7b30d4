// Stand-in for the framework's Skill.Framework.Spawner: while enabled, spawns what its Feed gives
// (at most one per frame; nothing while it gives null) until SpawnCount objects were spawned since
// it was enabled, keeping no more than MaxAlive alive; counts the living ones (not destroyed, Health
// not dead) and raises AllDead once, when everything was spawned and none lives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework
{
    public class Spawner : MonoBehaviour
    {
        public SpawnerFeed Feed;
        public int SpawnCount;
        public int MaxAlive = 1;

        private readonly List<GameObject> _Alive = new List<GameObject>();
        private int _Spawned;
        private bool _AllDeadRaised;

        public event EventHandler AllDead;

        public bool IsCompleted
        {
            get { return _Spawned >= SpawnCount; }
        }

        public IEnumerable<GameObject> AliveObjects
        {
            get
            {
                RemoveDead();
                return _Alive.ToArray();
            }
        }

        void OnEnable()
        {
            _Spawned = 0;
            _AllDeadRaised = false;
        }

        void Update()
        {
            RemoveDead();
            if (!IsCompleted && _Alive.Count < MaxAlive && Feed != null)
            {
                SpawnData data = Feed.GetNextSpawnObjectFor(this);
                if (data != null && data.Prefab != null)
                {
                    var obj = (GameObject)Instantiate(data.Prefab, data.Position, data.Rotation);
                    _Alive.Add(obj);
                    _Spawned++;
                    InitializeSpawnedObject(obj, data.UserData);
                }
            }
            if (!_AllDeadRaised && _Spawned > 0 && IsCompleted && _Alive.Count == 0)
            {
                _AllDeadRaised = true;
                if (AllDead != null)
                {
                    AllDead(this, EventArgs.Empty);
                }
            }
        }

        protected virtual void InitializeSpawnedObject(GameObject spawnedObj, object userData) { }

        public void KillAllAlives()
        {
            foreach (var obj in AliveObjects)
            {
                var health = obj.GetComponent<Health>();
                if (health != null)
                {
                    health.Events.RaiseDamage(this, new DamageEventArgs(health.CurrentHealth + health.MaxHealth + 1));
                }
                else
                {
                    Destroy(obj);
                }
            }
        }

        private void RemoveDead()
        {
            _Alive.RemoveAll(o => o == null || IsDead(o));
        }

        private static bool IsDead(GameObject obj)
        {
            var health = obj.GetComponent<Health>();
            return health != null && health.IsDead;
        }
    }
}
