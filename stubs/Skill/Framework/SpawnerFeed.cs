// Stand-in for the framework's Skill.Framework.SpawnerFeed: tells a Spawner what to spawn next
// (null: nothing now). Declares no Start, so a subclass's own Start is the one that runs.
using UnityEngine;

namespace Skill.Framework
{
    public abstract class SpawnerFeed : MonoBehaviour
    {
        protected virtual void Awake() { }

        public abstract SpawnData GetNextSpawnObjectFor(Spawner spawner);
    }
}
