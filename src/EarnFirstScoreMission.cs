/*
 * Mission that succeeds once the player's total score reaches Score. It fails as soon as an enemy
 * dies from a damage tag that is not in AllowedDamageTags. When CanDamage is off, any player
 * damage also fails it, and when CanCover is off, any lean-down fails it. HookEvents and
 * UnHookEvents must be called with the same flag values, because each one subscribes or
 * unsubscribes the optional handlers only under those flags.
 */
using System;

public class EarnFirstScoreMission : Mission
{
    public int Score = 42;
    public bool CanDamage = true;
    public bool CanCover = true;
    public string[] AllowedDamageTags = new string[] { "Grenade", "Mortar", "Bullet", "Player" };

    protected override void HookEvents()
    {
        if (!CanDamage)
        {
            GameEvents.PlayerDamaged += GameEvents_PlayerDamaged;
        }
        if (!CanCover)
        {
            GameEvents.PlayerLeanDown += GameEvents_PlayerLeanDown;
        }

        GameEvents.PlayerEarnedScore += GameEvents_PlayerEarnedScore;
        GameEvents.EnemyKilled += GameEvents_EnemyKilled;
    }

    protected override void UnHookEvents()
    {
        if (!CanDamage)
        {
            GameEvents.PlayerDamaged -= GameEvents_PlayerDamaged;
        }
        if (!CanCover)
        {
            GameEvents.PlayerLeanDown -= GameEvents_PlayerLeanDown;
        }

        GameEvents.PlayerEarnedScore -= GameEvents_PlayerEarnedScore;
        GameEvents.EnemyKilled -= GameEvents_EnemyKilled;
    }

    void GameEvents_PlayerEarnedScore(object sender, EventArgs e)
    {
        // Compares against the game's running total, not the amount just earned, so this can
        // succeed on any later score event.
        if (GameController.Instance.Score >= Score)
        {
            Succeed();
        }
    }

    private int _LeanDownCount;

    void GameEvents_PlayerLeanDown(object sender, EventArgs e)
    {
        // The count is at least 1 after the increment, so the first lean-down fails the mission.
        _LeanDownCount++;
        if (_LeanDownCount > 0)
        {
            Failed();
        }
    }

    private void GameEvents_PlayerDamaged(object sender, Skill.Framework.DamageEventArgs args)
    {
        Failed();
    }

    void GameEvents_EnemyKilled(GameEvents.EnemyKilledEventArgs args)
    {
        var allowed = false;
        // Uses exact string equality; a null or untagged last damage never matches, so it fails
        // the mission.
        foreach (var t in AllowedDamageTags)
        {
            if (t == args.Enemy.Health.LastCausedDamageTag)
            {
                allowed = true;
                break;
            }
        }

        if(!allowed)
        {
            Failed();
        }
	}
}
