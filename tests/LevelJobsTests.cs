using System;
using System.Collections.Generic;
using Skill.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The level's jobs played through the host's scenes: starting a stage, tutorials, the stage types'
/// ends, the end board, one-time rewards, the HUD's items and the arena's challenge.
/// </summary>
public class LevelJobsTests : HostTest
{
    [Fact]
    public void StartGoesThroughTheLoadingSceneIntoTheStageAndChargesTheCharactersEnergy()
    {
        Launch();
        int energy = Database.GetCharacter(1001).Energy;

        Tap("Start", 0);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        EngineHost.Run(3);

        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.IsType<PlayerController>(ActorManager.Player);
        Assert.Equal(energy - Stage(11001).RequiredEnergy, Database.GetCharacter(1001).Energy);
    }

    [Fact]
    public void FirstStagesTutorialPagesHoldTimeUntilTheLastIsPassed()
    {
        Launch();
        Tap("Start", 5);

        for (int page = 1; page <= 6; page++)
        {
            Assert.StartsWith("[Tutorial" + page + "]  \"" + page + " of 6\"", Display.Render());
            Assert.Equal(0, Time.timeScale);
            Assert.False(GameInput.InputEnable);
            // The third asks for an enemy to be picked, and has no Next.
            Assert.Equal(page != 3, Display.Tap("Next"));
            if (page == 3)
            {
                Pick();
            }
            EngineHost.Run(0.5f);
        }
        Assert.StartsWith("[Hud]", Display.Render());
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameInput.InputEnable);
    }

    [Fact]
    public void NewlyUnlockedItemsTutorialShowsOnceAndIsRemembered()
    {
        Launch();
        var grenade = Database.GetGrenadeState();
        grenade.Bought = true;
        Database.SetGrenadeState(grenade);

        Play(11004);
        Assert.StartsWith("[Tutorial7]", Display.Render());
        Tap("Next");
        Assert.Equal(4, PlayerPrefs.GetInt("VIEWTUTORIALS") & 4);

        SceneManager.LoadScene("MainMenu");
        EngineHost.Run(1);
        Play(11004);
        Assert.False(Tutorials.Instance.IsVisible);
        Assert.StartsWith("[Hud]", Display.Render());
    }

    // Change character newly unlocked and the mortar given by 11005 in the same play: both pages.
    [Fact]
    public void APagePendingBehindAnotherShowsWhenThatOneIsPassed()
    {
        Launch();
        var change = Database.GetChangeCharState();
        change.Bought = true;
        Database.SetChangeCharState(change);

        Play(11005);
        Assert.StartsWith("[Tutorial9]", Display.Render());
        Tap("Next", 2);
        Assert.StartsWith("[Tutorial12]", Display.Render());
    }

    // 2400 xp is level 1; the first stage's reaches level 2, which the end board pays (100 + 10 * 2)
    // and tells it unlocks the grenade.
    [Fact]
    public void EndBoardPaysTheLevelReachedAndTellsWhatItUnlocks()
    {
        Launch();
        Database.AddXp(2400);
        Tap("Start", 5);
        PassTutorials();
        while (ActorManager.EnemyAliveCount > 0)
        {
            ActorManager.KillAllEnemies();
            EngineHost.Run(2);
        }
        EngineHost.Run(20);

        int score = GameController.Instance.Score;
        Assert.Equal(1000 + score + 120, Database.Credits);
        var board = Board();
        Assert.StartsWith("[EndBoard]  \"Mission Accomplished\"  \"3\"  \"" + (score + 120) + "\"", board);
        Assert.Contains("\"Grenades unlocked!", board);
    }

    [Theory]
    [InlineData(11004, true, "Mission Failed")]
    [InlineData(11005, false, "Mission Accomplished")]
    public void TimedStagesEndWhenTheTimeRunsOut(int stageId, bool lost, string title)
    {
        Launch();
        Stage(stageId).Duration = 8;
        Play(stageId);
        PassTutorials();

        EngineHost.Run(5);
        Assert.False(ActorManager.Player.Health.IsDead);
        Assert.Equal(string.Empty, Board());
        EngineHost.Run(20);

        Assert.Equal(lost, ActorManager.Player.Health.IsDead);
        Assert.StartsWith("[EndBoard]  \"" + title + "\"", Board());
        Assert.Equal(lost, Database.IsStageNotCompletedBefore(Stage(stageId)));
    }

    [Fact]
    public void StagesBoosterRewardIsGivenOnlyOnTheFirstPlay()
    {
        Launch();
        Play(11002);
        Assert.StartsWith("[Tutorial10]  \"Gift: the Slow Motion booster", Display.Render());
        PassTutorials();
        Assert.Matches(@">.*  Booster\b", Display.Render());
        Assert.True(Database.IsRewardedBefore(11002));
        // Its first use pays 300 to the level's score, once.
        Tap("Booster", 1);
        Assert.Contains("First booster used! / Reward: 300", Display.Render());
        Assert.Equal(300, GameController.Instance.Score);

        SceneManager.LoadScene("MainMenu");
        EngineHost.Run(1);
        Play(11002);
        Assert.False(Tutorials.Instance.IsVisible);
        Assert.DoesNotMatch(@">.*  Booster\b", Display.Render());
    }

    [Fact]
    public void MortarFromTheHudBlastsTheEnemies()
    {
        Launch();
        var mortar = Database.GetMortarState();
        mortar.Bought = true;
        Database.SetMortarState(mortar);
        Play(11004);
        PassTutorials();
        EngineHost.Run(11);

        // With no enemy picked, the first shell falls on the first one alive.
        var target = System.Linq.Enumerable.First(ActorManager.AliveEnemies());
        float health = target.Health.CurrentHealth;
        Tap("Mortar", 3);

        Assert.True(target.Health.CurrentHealth < health);
        Assert.Equal("Mortar", target.Health.LastCausedDamageTag);
    }

    // Each booster from the HUD is on for its time, throws nothing, and leaves the player the one in
    // play (the fake enemies' ghost of the player is no player); the speed booster quickens him.
    [Theory]
    [InlineData(BoosterType.SlowMotion)]
    [InlineData(BoosterType.RechargeLife)]
    [InlineData(BoosterType.PlayerSpeed)]
    [InlineData(BoosterType.ExplosionBlock)]
    [InlineData(BoosterType.FakeEnemies)]
    public void BoosterFromTheHudRunsForItsDuration(BoosterType type)
    {
        Launch();
        Database.SetSelectedItem(Database.GetBooster(type));
        Play(11004);
        PassTutorials();
        var player = (PlayerController)ActorManager.Player;
        float speed = player.CharacterSpeed;
        string thrown = null;
        Application.logMessageReceived += (text, trace, kind) => thrown = kind == LogType.Exception ? text : thrown;

        Tap("Booster", 1);
        Assert.True(Hud.Instance.BoosterIndicator.activeSelf);
        Assert.Equal(type == BoosterType.PlayerSpeed ? speed * 1.1f : speed, player.CharacterSpeed, 3);
        for (int i = 0; i < 60 && Hud.Instance.BoosterIndicator.activeSelf; i++)
        {
            EngineHost.Run(0.5f);
        }

        Assert.False(Hud.Instance.BoosterIndicator.activeSelf);
        Assert.Equal(speed, player.CharacterSpeed);
        Assert.Same(player, ActorManager.Player);
        Assert.Null(thrown);
    }

    // The utilities left on in the profile, each for its 5 s: the overclock at 75 % health raises
    // the player's speed and hit damage by 15 %, the barriers at 25 % stand on his three covers.
    [Fact]
    public void UtilitiesHelpThePlayerAtLowHealthForTheirDuration()
    {
        Launch();
        Database.SetUtilities(new[] { false, true, true, false });
        Stage(11001).Waves[0].Enemies[0].SpawnCount = 30;
        Tap("Start", 5);
        PassTutorials();
        var player = (PlayerController)ActorManager.Player;
        var projectile = player.Weapon.SelectedProjectile;
        float speed = player.CharacterSpeed, damage = projectile.InstantHitDamage;
        int barriers = UnityEngine.Object.FindObjectsOfType<BlockPart>().Length;
        Gesture("swipe", "up");

        Assert.True(Until(() => player.Health.CurrentHealth <= player.Health.MaxHealth * 0.75f, 120));
        EngineHost.Run(0.1f);
        Assert.Equal(speed * 1.15f, player.CharacterSpeed, 3);
        Assert.Equal(damage * 1.15f, projectile.InstantHitDamage, 3);
        EngineHost.Run(5);
        Assert.Equal(speed, player.CharacterSpeed);
        Assert.Equal(damage, projectile.InstantHitDamage);

        Assert.True(Until(() => player.Health.CurrentHealth <= player.Health.MaxHealth * 0.25f, 240));
        EngineHost.Run(0.1f);
        Assert.Equal(barriers + 3, UnityEngine.Object.FindObjectsOfType<BlockPart>().Length);
        EngineHost.Run(5);
        Assert.Equal(barriers, UnityEngine.Object.FindObjectsOfType<BlockPart>().Length);
    }

    [Fact]
    public void ChangingCharacterFromTheHudSwapsThePlayerAndChargesTheNewOne()
    {
        Launch();
        var change = Database.GetChangeCharState();
        change.Bought = true;
        Database.SetChangeCharState(change);
        Database.AddToBought(1002);
        int energy = Database.GetCharacter(1002).Energy;
        Play(11004);
        PassTutorials();
        EngineHost.Run(11);

        Tap("ChangeCharacter");
        Tap("Character#2");
        Assert.Contains("\"Change\"", Display.Render());
        Tap("Buy", 0);
        EngineHost.Run(10);

        Assert.IsType<MarcusController>(ActorManager.Player);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<PlayerController>());
        Assert.Equal(1002, Database.GetSelectedItemId(ItemType.Character));
        Assert.Equal(energy - Stage(11004).RequiredEnergy, Database.GetCharacter(1002).Energy);
        Assert.True(GameInput.InputEnable);
    }

    // An enemy killed by what the tag names, once one is alive.
    static void Kill(string tag)
    {
        while (ActorManager.EnemyAliveCount == 0)
        {
            EngineHost.Run(0.5f);
        }
        var enemy = System.Linq.Enumerable.First(ActorManager.AliveEnemies());
        enemy.Health.Events.RaiseDamage(ActorManager.Player, new DamageEventArgs(1000000) { Tag = tag });
        EngineHost.Run(0.5f);
    }

    // The pause menu's quit, once the player has control; the end board's sums are done then.
    static void Quit()
    {
        while (!GameInput.InputEnable)
        {
            EngineHost.Run(0.5f);
        }
        Tap("Pause");
        Tap("QuitLevel", 12);
    }

    static bool ChallengeShown(bool succeeded)
    {
        var state = Hud.Instance.MissionState;
        return state.Root.activeInHierarchy && state.Success.enabled == succeeded && state.Failed.enabled != succeeded;
    }

    // The arena's first challenge (3001): three enemies killed by grenades; other kills don't count.
    // It pays the 100 XP its page shows.
    [Fact]
    public void ArenaChallengeIsWonByTheKillsItAllowsAndPaysItsXp()
    {
        Launch();
        Play(11012);
        PassTutorials();

        Kill("Bullet");
        Kill("Grenade");
        Kill("Grenade");
        Assert.False(Hud.Instance.MissionState.Root.activeSelf);
        Kill("Grenade");
        Assert.True(ChallengeShown(true));

        long xp = GameController.Instance.Xp;
        Quit();
        Assert.Equal(xp + 100, GameController.Instance.Xp);
        var next = new int[1];
        Database.GetMissionsId(ref next);
        Assert.Equal(3002, next[0]);
    }

    // Challenge 3003 forbids taking damage: the first hit, out of cover, fails it, and later kills
    // don't win it; the arena ends when the player dies there.
    [Fact]
    public void ArenaChallengeFailsOnWhatItForbids()
    {
        Launch();
        Database.PassMission(3001);
        Database.PassMission(3002);
        Play(11012);
        PassTutorials();

        var health = ActorManager.Player.Health;
        Gesture("swipe", "up");
        for (int i = 0; i < 60 && health.CurrentHealth == health.MaxHealth; i++)
        {
            EngineHost.Run(0.5f);
        }
        Assert.True(ChallengeShown(false));
        for (int i = 0; i < 5; i++)
        {
            Kill("Bullet");
        }
        Assert.False(Hud.Instance.MissionState.Root.activeSelf);

        // Out of cover again once the next wave's location is reached, until killed.
        for (int i = 0; i < 600 && !health.IsDead; i++)
        {
            if (GameInput.InputEnable && !((PlayerController)ActorManager.Player).Lean)
            {
                Gesture("swipe", "up");
            }
            EngineHost.Run(0.5f);
        }
        EngineHost.Run(12);
        Assert.StartsWith("[EndBoard]  \"Achievements\"", Board());
        var next = new int[1];
        Database.GetMissionsId(ref next);
        Assert.Equal(3003, next[0]);
    }
}
