/*
 * Feeds a spawner with enemies, wave by wave, for the stage loaded in Start. StartNextWave must
 * run before the first GetNextSpawnObjectFor, because it picks _Wave and the enemy budget. Arena
 * and Resistance stages use the latest wave whose StartWaveNumber has been reached and draw
 * enemies by weighted chance under per-type alive caps. Resistance has an effectively endless
 * budget and first spawns a GrenadeMan whenever none is alive. Other stages cycle through the
 * stage's waves and emit each entry SpawnCount times in order.
 */
using Skill.Framework;
using System.Linq;
using UnityEngine;

public class EnemySpawnerFeed : SpawnerFeed
{
    public int EnemyIncreamentFactor = 3;
    public int MaxEnemyInWave = 12;
    public int MinEnemyInWave = 5;

    int _EnemyCount;
    EnemyWave _Wave;
    float[] _Chances;
    StageData _Stage;
    int _SpawnCount;
    int _InstanceCount;
    int _WaveEnemyIndex;

    public static EnemySpawnerFeed Instance { get; private set; }
    public int WaveNumber { get; private set; }
    /// <summary>
    /// Arena and Resistance never end. Other stages end once WaveNumber reaches the wave count; for
    /// example, wave 3 of 3.
    /// </summary>
    public bool IsLastWave { get { return (_Stage.CombatType != CombatType.Resistance && _Stage.CombatType != CombatType.Arena) && WaveNumber >= _Stage.Waves.Length; } }

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    void Start()
    {
        _Stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
    }

    SpawnLocation GetFreeLocation(bool forceMultiCover)
    {
        // Three random picks come first, then a scan in array order, so a valid location is found
        // whenever one exists. Null means none is valid.
        int tryCount = 0;
        var locations = LocationHost.CurrentLocation.EnemyLocations;
        while (tryCount < 3)
        {
            tryCount++;
            var location = locations[Random.Range(0, locations.Length)];

            // Check if valid
            if (IsLocationValid(location, forceMultiCover))
            {
                return location;
            }
        }

        for (int i = 0; i < locations.Length; i++)
        {
            var location = locations[i];
            if (IsLocationValid(location, forceMultiCover))
            {
                return location;
            }
        }
        return null;
    }

    bool IsLocationValid(SpawnLocation location, bool forceMultiCover)
    {
        // A cover counts as free while its Actor is null. forceMultiCover also demands at least
        // three covers.
        if (forceMultiCover && location.Covers.Length < 3)
        {
            return false;
        }

        foreach (var cover in location.Covers)
        {
            if (cover.Actor == null)
            {
                return true;
            }
        }
        return false;
    }

    public override SpawnData GetNextSpawnObjectFor(Spawner spawner)
    {
        // While every cover is taken nothing is spawned; the spawner asks again on a later frame.
        if (_EnemyCount > 0 && LocationHost.CurrentLocation.EnemyLocations.Any(l => IsLocationValid(l, false)))
        {
            var spawnData = new SpawnData();

            SpawnLocation location = null;

            EnemySpawnObject enemy = null;
            // The budget drops by one for every enemy emitted.
            _EnemyCount--;
            if (_Stage.CombatType == CombatType.Arena || _Stage.CombatType == CombatType.Resistance)
            {
                if (_Stage.CombatType == CombatType.Resistance) // try for grenade 
                {
                    var grenadeAlive = GetNumberOfAlives(EnemyType.GrenadeMan, spawner);
                    if (grenadeAlive == 0)
                    {
                        // The last GrenadeMan entry of the wave wins. If the wave has none, enemy
                        // stays null and a random draw follows.
                        foreach (var e in _Wave.Enemies)
                        {
                            if (e.Type == EnemyType.GrenadeMan)
                            {
                                enemy = e;
                            }
                        }
                    }
                }

                if (enemy == null)
                {
                    // Up to ten weighted draws look for a type below its MaxAlive. If every draw
                    // hits its cap, the wave's first entry spawns regardless of its cap.
                    for (int i = 0; i < 10; i++)
                    {
                        enemy = GetRandomEnemy();
                        if (GetNumberOfAlives(enemy.Type, spawner) >= enemy.MaxAlive)
                        {
                            enemy = null;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (enemy == null) // failsafe
                    {
                        enemy = _Wave.Enemies[0];
                    }
                }
            }
            else
            {
                // Entries are emitted in order, each SpawnCount times, and then wrap: with counts
                // 2 and 3, spawns go A, A, B, B, B.
                enemy = _Wave.Enemies[_WaveEnemyIndex % _Wave.Enemies.Length];
                _InstanceCount++;
                if (_InstanceCount >= enemy.SpawnCount)
                {
                    _InstanceCount = 0;
                    _WaveEnemyIndex++;
                }
            }

            // The flag is inverted when passed: enemies that are not fast movers need locations
            // with 3 or more covers, or any free one when no such location is free.
            var prefab = EnemyHost.GetEnemy(enemy.Type);
            bool fastMover = prefab.GetComponent<EnemyController>().FastMover;
            // The fallback cannot give null here, because the guard above confirmed that some
            // location has a free cover.
            location = GetFreeLocation(!fastMover) ?? GetFreeLocation(false);

            spawnData.Prefab = prefab;
            // A random start point of the chosen location supplies position and rotation, and the
            // location itself goes along as UserData.
            var start = location.EnemyStarts[Random.Range(0, location.EnemyStarts.Length)];
            spawnData.Position = start.position;
            spawnData.Rotation = start.rotation;
            spawnData.UserData = location;

            // The spawner's limits are refreshed on every spawn from the current wave's MaxAlive
            // and the total count.
            spawner.MaxAlive = _Wave.MaxAlive;
            spawner.SpawnCount = _SpawnCount;

            return spawnData;
        }
        return null;
    }

    int GetNumberOfAlives(EnemyType type, Spawner spawner)
    {
        int count = 0;
        foreach (var alive in spawner.AliveObjects)
        {
            // The cast requires the Controller on every alive object to implement IEnemy.
            if (((IEnemy)alive.GetComponent<Controller>()).Type == type)
            {
                count++;
            }
        }
        return count;
    }

    public void StartNextWave()
    {
        WaveNumber++;

        if (_Stage.CombatType == CombatType.Arena || _Stage.CombatType == CombatType.Resistance)
        {
            if (_Stage.CombatType == CombatType.Arena)
            {
                _EnemyCount = GetEnemyCount();
            }
            else
            {
                // Half of int.MaxValue serves as an endless budget, leaving room below overflow.
                _EnemyCount = int.MaxValue / 2;
            }
            _SpawnCount = _EnemyCount;

            _Wave = null;
            // Scanning from the end picks the last wave whose StartWaveNumber has been reached:
            // with starts 1, 4 and 8, wave 5 gets the second. If none qualifies, the first is
            // used.
            for (int i = _Stage.Waves.Length - 1; i >= 0; i--)
            {
                if (_Stage.Waves[i].StartWaveNumber <= WaveNumber)
                {
                    _Wave = _Stage.Waves[i];
                    break;
                }
            }

            if (_Wave == null)
            {
                _Wave = _Stage.Waves[0];
            }

            // The chance table is rebuilt for each wave so that its indices match _Wave.Enemies
            // for RandomByChance.
            _Chances = new float[_Wave.Enemies.Length];
            for (int i = 0; i < _Wave.Enemies.Length; i++)
            {
                _Chances[i] = _Wave.Enemies[i].Chance;
            }
        }
        else
        {
            // Waves cycle: with three waves, wave 4 reuses the first, since (4 - 1) % 3 is 0.
            _Wave = _Stage.Waves[(WaveNumber - 1) % _Stage.Waves.Length];

            _SpawnCount = 0;

            foreach (var item in _Wave.Enemies)
            {
                _SpawnCount += item.SpawnCount;
            }
            _EnemyCount = _SpawnCount;

            _WaveEnemyIndex = 0;
            _InstanceCount = 0;
        }
    }

    int GetEnemyCount()
    {
        // This uses integer division. With the defaults 5, 3 and 12, wave 7 gives 5 + 2 = 7, and
        // wave 21 onward gives the cap of 12.
        return Mathf.Min(MaxEnemyInWave, MinEnemyInWave + WaveNumber / EnemyIncreamentFactor);
    }

    EnemySpawnObject GetRandomEnemy()
    {
        return _Wave.Enemies[Utility.RandomByChance(_Chances)];
    }

    public int GetRandomEnemyScore()
    {
        // Draws from the chance table that StartNextWave builds for Arena and Resistance stages.
        var e = GetRandomEnemy();
        return Statics.GetScore(e.Type);
    }
}
