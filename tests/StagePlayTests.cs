using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Skill.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Stages fought as a player does, through the host's scenes, its touches, swipes and keys, and the
/// characters' animator controllers.
/// </summary>
public class StagePlayTests : HostTest
{
    // The stage with only this enemy in its one wave, past its tutorials.
    static void Play(int stageId, EnemyType enemy)
    {
        Stage(stageId).Waves = new[] { new EnemyWave { Enemies = new[] { new EnemySpawnObject { Type = enemy, SpawnCount = 1 } } } };
        Play(stageId);
        PassTutorials();
    }

    // Turns of picking an enemy shown, leaning out to fire at it and back, until the wave is down.
    static void Fight()
    {
        for (int turn = 0; turn < 40 && !GameController.Instance.IsWaveEnded; turn++)
        {
            if (Regex.IsMatch(Display.Render(), @"\[View\].*\(\d+ \d+\)"))
            {
                Pick();
                Gesture("swipe", "up", 1.5f);
                Gesture("swipe", "down", 1);
            }
            else
            {
                EngineHost.Run(1);
            }
        }
    }

    static PlayerController Player
    {
        get { return (PlayerController)ActorManager.Player; }
    }

    // From the Start button: the tutorial's pick by touch, a swipe to the next cover, then each
    // enemy picked, leaned out at and fired on until it dies, a reload with the key; the end board
    // turns the score into credits and XP, kept after Exit and a restart.
    [Fact]
    public void NewPlayersFirstStageIsFoughtToTheEndBoardAndItsRewardsAreKept()
    {
        Launch();
        Tap("Start", 5);
        PassTutorials();
        var start = Player.CurrentCover;
        Gesture("swipe", "right", 3);
        Assert.NotEqual(start, Player.CurrentCover);
        Assert.False(Player.IsSwitchingCover);

        var clip = Player.Weapon.SelectedProjectile;
        Pick();
        Gesture("swipe", "up", 1.5f);
        Gesture("swipe", "down", 1);
        Assert.True(clip.ClipAmmo < clip.ClipSize);
        Gesture("key", "R", 0.5f);
        Assert.True(Player.IsReloading);
        EngineHost.Run(3);
        Assert.Equal(clip.ClipSize, clip.ClipAmmo);
        Fight();
        EngineHost.Run(15);

        int score = GameController.Instance.Score;
        long xp = GameController.Instance.Xp;
        Assert.StartsWith("[EndBoard]  \"Mission Accomplished\"  \"3\"  \"" + score + "\"  \"" + xp + "\"", Board());
        Assert.Equal(1000 + score, Database.Credits);
        Tap("Exit", 1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        EngineHost.Reset();
        Launch();
        Assert.Equal(1000 + score, Database.Credits);
        Assert.Equal(xp, Database.Xp);
        Assert.False(Database.IsStageNotCompletedBefore(Stage(11001)));
    }

    // The HUD's arrows show the ways on from the cover being moved to: from the rightmost cover
    // (left only) back to the middle one (both ways), while the move runs.
    [Fact]
    public void HudArrowsFollowTheCoverBeingMovedTo()
    {
        Launch();
        Tap("Start", 5);
        PassTutorials();
        Gesture("swipe", "right", 3);
        Assert.Same(Hud.Instance.LeftDirection, Hud.Instance.Direction.sprite);

        Gesture("swipe", "left");
        Assert.True(Player.IsSwitchingCover);
        Assert.Same(Hud.Instance.BothDirection, Hud.Instance.Direction.sprite);
    }

    // Out of cover the enemies' bullets reach the player; staying there against a long wave ends the
    // stage lost.
    [Fact]
    public void StayingLeanedOutUnderFireLosesTheStage()
    {
        Launch();
        Stage(11001).Waves[0].Enemies[0].SpawnCount = 30;
        Tap("Start", 5);
        PassTutorials();
        Gesture("swipe", "up");

        Assert.True(Until(() => Player.Health.IsDead, 180));
        EngineHost.Run(5);
        Assert.StartsWith("[EndBoard]  \"Mission Failed\"", Board());
    }

    // Leaning out moves the player straight from where he stands beside the cover to its lean
    // point, for a cover off the line through the world's origin too.
    [Fact]
    public void LeaningOutMovesThePlayerStraightToTheLeanPoint()
    {
        Launch();
        Play(11002, EnemyType.Soldier);
        var cover = LocationHost.CurrentLocation.PlayerCovers.Covers[2];
        cover.transform.position += new Vector3(0, 0, 3);
        Gesture("swipe", "right", 3);
        Assert.Equal(cover, Player.CurrentCover);

        var path = new List<Vector3> { Player.transform.position };
        Assert.True(Program.Gesture("swipe", "up"));
        Until(() => { path.Add(Player.transform.position); return false; }, 1);
        var line = (path[path.Count - 1] - path[0]).normalized;
        Assert.NotEqual(Vector3.zero, line);
        Assert.All(path, p => Assert.InRange(Vector3.Cross(p - path[0], line).magnitude, 0, 0.01f));
    }

    // Each enemy type in a later stage reaches a cover and attacks from it in its own way (the state
    // it does so in; the player out of cover or in it), then dies of the player's fire.
    [Theory]
    [InlineData(EnemyType.Soldier, "Aim", true, "Bullet")]
    [InlineData(EnemyType.ShotgunMan, "Aim", true, "Bullet")]
    [InlineData(EnemyType.GrenadeMan, "Throw", false, "Grenade")]
    [InlineData(EnemyType.RpgMan, "Aim", false, "Explosion")]
    [InlineData(EnemyType.MmgMan, "Cover", true, "Bullet")]
    public void EachEnemyTypeAttacksFromItsCoverInItsOwnWayAndDies(EnemyType type, string state, bool leanedOut, string damage)
    {
        Launch();
        Play(11002, type);
        var enemy = (EnemyController)ActorManager.AliveEnemies().First();
        var animator = enemy.GetComponent<Animator>();
        int attacking = Animator.StringToHash("Base Layer." + state);
        if (leanedOut)
        {
            Gesture("swipe", "up");
        }

        bool seen = false;
        Assert.True(Until(() =>
        {
            seen |= animator.GetCurrentAnimatorStateInfo(0).fullPathHash == attacking && !enemy.IsSwitchingCover;
            return Player.Health.CurrentHealth < Player.Health.MaxHealth;
        }, 30));
        Assert.True(seen);
        Assert.Equal(damage, Player.Health.LastCausedDamageTag);
        Assert.True(type != EnemyType.MmgMan || enemy.CurrentCover.Direction == CoverDirection.Standing);

        Pick(type.ToString());
        if (!leanedOut)
        {
            Gesture("swipe", "up");
        }
        Assert.True(Until(() => enemy.Health.IsDead, 20));
    }

    // A stage of two waves: the first fought down, the player goes on to the next location, where
    // the second comes into view to be picked.
    [Fact]
    public void SecondWaveComesAtTheNextLocation()
    {
        Launch();
        Play(11002);
        PassTutorials();
        Fight();
        Assert.True(Until(() => LocationHost.CurrentLocation.name == "Location1" && ActorManager.EnemyAliveCount > 0 && GameInput.InputEnable, 30));

        EngineHost.Run(3);
        Pick();
        Assert.NotNull(EnemyPicker.Instance.SelectedEnemy);
    }

    // The HUD's grenade, once bought: thrown at the enemy picked, whose blast hurts it.
    [Fact]
    public void GrenadeFromTheHudBlastsThePickedEnemy()
    {
        Launch();
        var grenade = Database.GetGrenadeState();
        grenade.Bought = true;
        Database.SetGrenadeState(grenade);
        Play(11002, EnemyType.Soldier);
        var enemy = (EnemyController)ActorManager.AliveEnemies().First();
        Until(() => GameController.Instance.GrenadeItem.IsReady && !enemy.IsSwitchingCover, 20);

        Pick();
        Tap("Grenade", 4);
        Assert.Equal("Grenade", enemy.Health.LastCausedDamageTag);
    }

    // Pause holds the fight (time and the enemies stop); Resume lets it go on.
    [Fact]
    public void PauseHoldsTheStageUntilResumed()
    {
        Launch();
        Tap("Start", 5);
        PassTutorials();
        var enemy = ActorManager.AliveEnemies().First();
        float time = Time.time;

        Assert.StartsWith("[PausePage]", Tap("Pause", 3));
        Assert.Equal(time, Time.time, 1);
        var position = enemy.transform.position;
        EngineHost.Run(2);
        Assert.Equal(position, enemy.transform.position);

        Assert.StartsWith("[Hud]", Tap("Resume", 2));
        Assert.True(Time.time > time + 1);
    }
}
