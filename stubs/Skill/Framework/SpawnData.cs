// Stand-in for the framework's Skill.Framework.SpawnData: what a SpawnerFeed asks a Spawner to
// spawn and where; UserData goes back to InitializeSpawnedObject.
using UnityEngine;

namespace Skill.Framework
{
    public class SpawnData
    {
        public GameObject Prefab;
        public Vector3 Position;
        public Quaternion Rotation = Quaternion.identity;
        public object UserData;
    }
}
