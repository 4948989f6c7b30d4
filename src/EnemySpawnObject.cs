/*
 * One enemy entry of a wave: its type, count, alive cap and pick weight.
 */
using System;


[Serializable]
public class EnemySpawnObject
{
    public EnemyType Type;
    public int SpawnCount = 2;
    public int MaxAlive = 3;
    public float Chance = 1;
}
