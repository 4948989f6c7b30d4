using System;
using System.Linq;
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
    static StageData Stage(int id)
    {
        return ((AreaData)Database.GetItem(id / 1000 - 10, ItemType.Area)).GetStage(id);
    }

    // The stage started as the menu's last page does, with only this enemy in its one wave.
    static void Play(int stageId, EnemyType enemy)
    {
        var stage = Stage(stageId);
        stage.Waves = new[] { new EnemyWave { Enemies = new[] { new EnemySpawnObject { Type = enemy, SpawnCount = 1 } } } };
        Database.SetSelectedItem(stage.Area);
        Database.SetSelectedItem(stage);
        UnityEngine.Object.FindObjectOfType<MainMenuManager>().StartLevel();
        EngineHost.Run(5);
        PassTutorials();
    }

    // Frames until done() holds; false when the seconds run out first.
    static bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            EngineHost.Frame();
            if (done())
            {
                return true;
            }
        }
        return false;
    }

    static string Board()
    {
        return LevelScoreboard.Instance.Board.activeSelf ? Display.Render() : string.Empty;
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
        for (int turn = 0; turn < 20 && ActorManager.EnemyAliveCount > 0; turn++)
        {
            Pick();
            Gesture("swipe", "up", 1.5f);
            Gesture("swipe", "down", 1);
            if (turn == 0)
            {
                Assert.True(clip.ClipAmmo < clip.ClipSize);
                Gesture("key", "R", 0.5f);
                Assert.True(Player.IsReloading);
                EngineHost.Run(3);
                Assert.Equal(clip.ClipSize, clip.ClipAmmo);
            }
        }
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

    // Out of cover the enemies' bullets reach the player; staying there ends the stage lost.
    [Fact]
    public void StayingLeanedOutUnderFireLosesTheStage()
    {
        Launch();
        Tap("Start", 5);
        PassTutorials();
        Gesture("swipe", "up");

        Assert.True(Until(() => Player.Health.IsDead, 90));
        EngineHost.Run(5);
        Assert.StartsWith("[EndBoard]  \"Mission Failed\"", Board());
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
}
