/*
 * Mortar item: its recharge period, shell count and player-mortar damage come from saved upgrade
 * levels. Execute takes a snapshot of the living enemies and sets IsExecuting, which holds the
 * recharge timer. Update then fires one shell per watch tick, starting at the enemy picker's
 * selected enemy and moving through the snapshot, until the shell count is reached. A shell whose
 * target is dead, or that has no enemies to target, lands near a random point ahead of the player
 * instead.
 */
using Skill.Framework;
using Skill.Framework.Ballistic;
using System.Collections.Generic;
using UnityEngine;

public class MortarItem : Item
{
    public float Interval = 1.8f;
    public int[] ShootCounts = new int[] { 1, 2, 3 };
    public float[] Damages = new float[] { 200f, 300f, 400f, 500f };

    private int _Index;
    private int _Counter;
    /// <summary>
    /// Stays at 1 while the mortar is locked.
    /// </summary>
    private int _ShootCount = 1;
    private List<IActor> _Enemies;
    private TimeWatch _ShootTW;

    protected override void Start()
    {
        var mortarState = Database.GetMortarState();
        if (Database.IsMortarUnlocked())
        {
            int i = Mathf.Clamp(mortarState.CountLevel, 0, ShootCounts.Length - 1);
            int j = Mathf.Clamp(mortarState.RechargeLevel, 0, Periods.Length - 1);
            int k = Mathf.Clamp(mortarState.PowerLevel, 0, Damages.Length - 1);

            Period = Periods[j];
            _ShootCount = ShootCounts[i];
            // Writes into the static explosion table, so it affects every player mortar explosion.
            ExplosionSettings.Set(ExplosionType.PlayerMortar, Damages[k]);
        }
        else
        {
            Period = Periods[0];
        }

        base.Start();
    }

    protected override void Apply()
    {
        IsExecuting = true;

        if (_Enemies == null)
        {
            _Enemies = new List<IActor>();
        }
        _Enemies.Clear();

        _Counter = 0;
        _Index = 0;

        foreach (var e in ActorManager.AliveEnemies())
        {
            _Enemies.Add(e);
        }

        for (int i = 0; i < _Enemies.Count; i++)
        {
            // If the selected enemy is not alive or not found, firing starts from the first enemy.
            if (_Enemies[i] == EnemyPicker.Instance.SelectedEnemy)
            {
                _Index = i;
                break;
            }
        }
        // A zero-length watch makes the first shell fire on the next Update.
        _ShootTW.Begin(0f);
    }

    protected override void Update()
    {
        base.Update();

        if (_ShootTW.IsEnabledAndOver)
        {
            _ShootTW.End();
            _Counter++;

            bool bombed = false;

            if (_Enemies.Count > 0)
            {
                // Targets wrap around the snapshot: 3 shells, 2 enemies and a start at index 1
                // target 1, 0, 1.
                var target = _Enemies[_Index % _Enemies.Count];
                if (!target.Health.IsDead)
                {
                    bombed = true;
                    MortarLauncher.SpawnMortar(target.transform.position);
                }
            }

            if (!bombed)
            {
                var player = ActorManager.Player;
                if (player != null)
                {
                    var dir = Camera.main.transform.forward;
                    dir.y = 0;
                    var rand = Random.insideUnitCircle * 7f;
                    // Fallback point is 15 units ahead of the cover along the camera's flattened
                    // forward, plus up to 7 units of random offset.
                    var pos = player.CurrentCover.transform.position + dir.normalized * 15f + new Vector3(rand.x, 0f, rand.y);
                    MortarLauncher.SpawnMortar(pos);
                }
            }

            if (_Counter < _ShootCount)
            {
                // Shells after the first wait a random 0.9 to 1.8 s with the default Interval.
                _ShootTW.Begin(Random.Range(Interval * 0.5f, Interval));
            }
            else
            {
                IsExecuting = false;
            }
            _Index++;
        }
    }
}
