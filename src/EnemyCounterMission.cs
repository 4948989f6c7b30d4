/*
 * Counts enemy kills made with the allowed damage kinds and succeeds at NumberOfEnemy, optionally
 * within a KillDeltaTime window. It fails on the first lean-down, booster use or player damage
 * that the mission data forbids. Those handlers are subscribed only when their Can flag is false,
 * and UnHookEvents checks the same flags so each removal matches its subscription.
 */
using Skill.Framework;
using UnityEngine;

public class EnemyCounterMission : Mission
{
    private EnemyCounterMissionData _Data;
    private int _LeanDownCount;
    private int _EnemyCounter;
    private TimeWatch _DeltaTimeTW;

    public EnemyCounterMission()
        : base()
    { }

    protected override void HookEvents()
    {
        _Data = (EnemyCounterMissionData)Data;
        GameEvents.EnemyKilled += GameEvents_EnemyKilled;
        if (!_Data.CanCover)
            GameEvents.PlayerLeanDown += GameEvents_PlayerLeanDown;
        if (!_Data.CanBooster)
            GameEvents.BoosterExecuted += GameEvents_BoosterExecuted;
        if (!_Data.CanDamage)
            GameEvents.PlayerDamaged += GameEvents_PlayerDamaged;
    }

    protected override void UnHookEvents()
    {
        GameEvents.EnemyKilled -= GameEvents_EnemyKilled;
        if (!_Data.CanCover)
            GameEvents.PlayerLeanDown -= GameEvents_PlayerLeanDown;
        if (!_Data.CanBooster)
            GameEvents.BoosterExecuted -= GameEvents_BoosterExecuted;
        if (!_Data.CanDamage)
            GameEvents.PlayerDamaged -= GameEvents_PlayerDamaged;
    }

    private void GameEvents_PlayerLeanDown(object sender, System.EventArgs e)
    {
        _LeanDownCount++;
        // After the increment the count is at least 1, so the first lean-down already fails.
        if (_LeanDownCount > 0)
            Failed();
    }

    private void GameEvents_PlayerDamaged(object sender, DamageEventArgs args)
    {
        Failed();
    }

    private void GameEvents_BoosterExecuted(object sender, System.EventArgs e)
    {
        Failed();
    }

    private void GameEvents_EnemyKilled(GameEvents.EnemyKilledEventArgs args)
    {
        bool accepted = false;

        string damageTag = args.Enemy.Health.LastCausedDamageTag;

        // A kill is accepted when any enabled kind matches the enemy's last damage tag; "Player"
        // and "Bullet" both count as bullet kills.
        if (_Data.Grenade &&
            damageTag == "Grenade")
            accepted = true;
        else
            if (_Data.Bullet &&
                (damageTag == "Player" ||
                damageTag == "Bullet"))
                accepted = true;
            else if (_Data.Mortar &&
                damageTag == "Mortar")
                accepted = true;

        // The window starts at the first kill, accepted or not. Once it has elapsed, the next kill
        // resets the counter and opens a new window: with KillDeltaTime 10 and kills at 0, 4 and
        // 12 seconds, the count goes 1, 2, then back to 1.
        if (_Data.KillDeltaTime > 0)
        {
            if (_DeltaTimeTW.IsEnabled)
            {
                if (_DeltaTimeTW.IsOver)
                {
                    _EnemyCounter = 0;
                    _DeltaTimeTW.Begin(_Data.KillDeltaTime, false);
                }
            }
            else
                _DeltaTimeTW.Begin(_Data.KillDeltaTime, false);
        }

        if (accepted)
        {
            _EnemyCounter++;
            // Compared with ==, so only the kill that reaches the target calls Succeed.
            if (_EnemyCounter == _Data.NumberOfEnemy)
            {
                Succeed();
            }
        }
    }
}
