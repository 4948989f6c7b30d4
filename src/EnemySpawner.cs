/*
 * A spawner that hands each spawned enemy controller its spawn user data, cast to CoverManager.
 */
using Skill.Framework;
using UnityEngine;

public class EnemySpawner : Spawner
{
    protected override void InitializeSpawnedObject(GameObject spawnedObj, object userData)
    {
        base.InitializeSpawnedObject(spawnedObj, userData);

        var enemy = spawnedObj.GetComponent<EnemyController>();
        if (enemy != null)
        {
            enemy.Covers = (CoverManager)userData;
        }
    }
}
