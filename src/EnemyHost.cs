/*
 * Maps enemy types to prefab lists set in the inspector. The static GetEnemy reads them through
 * the instance registered on Awake.
 */
using System;
using UnityEngine;

public class EnemyHost : MonoBehaviour
{
    public EnemyInfo[] Enemies;

    public static EnemyHost Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    [Serializable]
    public class EnemyInfo
    {
        public EnemyType Type;
        public GameObject[] Prefabs;
    }

    public static GameObject GetEnemy(EnemyType type)
    {
        for (int i = 0; i < Instance.Enemies.Length; i++)
        {
            if (Instance.Enemies[i].Type == type)
            {
                var enemies = Instance.Enemies[i].Prefabs;
                // The first entry matching the type wins. One of its prefabs is picked uniformly,
                // since the int Random.Range excludes the upper bound.
                return enemies[UnityEngine.Random.Range(0, enemies.Length)];
            }
        }
        return null;
    }
}
