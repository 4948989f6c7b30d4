/*
 * Serialized settings for one wave: its enemy entries, first wave number and limits.
 */
using System;

[Serializable]
public class EnemyWave
{
    public int StartWaveNumber;
    public int Location;
    public EnemySpawnObject[] Enemies;
    public int MaxAlive = 3;
    public int SpawnCount = 3;
}
