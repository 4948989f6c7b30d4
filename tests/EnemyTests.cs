/*
 * Builds a whole level in code: a database of area, stage, character and booster data, a player
 * prefab registered as a resource, and a location with player and enemy covers, spawner, enemy
 * host, dialog, input and picker. It then lets the engine host run until conditions hold. Each
 * test makes one enemy prefab (soldier, grenade man or MMG man) and passes it to StartLevel, which
 * returns the first spawned enemy. The test then drives the player through GameInput and touches,
 * checking health, behaviour-state names, covers, kill counts and PauseMenu.PlayerQuit. Until(()
 * => false, n) serves as a plain wait, because its condition never becomes true.
 */
using System.Collections.Generic;
using Skill.Framework;
using Skill.Framework.IO;
using Skill.Framework.Weapons;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fight: the level's wave spawns enemies whose behaviour trees shoot at the player, throw
/// grenades and move, through the states of the host's animator controllers; the player's shots
/// kill them and the game counts the kills.
/// </summary>
public class EnemyTests : EngineTest
{
    /// <summary>
    /// Set by StartLevel once an enemy is alive, then read by the tests; null before StartLevel
    /// runs.
    /// </summary>
    PlayerController _Player;
    /// <summary>
    /// The location StartLevel builds; tests read its player covers to check where the player ended
    /// up.
    /// </summary>
    Location _Location;

    /// <summary>
    /// The object is parented before its position is set, so position is a world position converted
    /// through the parent. With the default argument the object sits at the world origin; with no
    /// parent, SetParent returns at once.
    /// </summary>
    static GameObject Go(string name, Transform parent, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Every weapon prefab carries these three components; callers add the rest, such as a
    /// projectile prefab, a renderer or DelayRender.
    /// </summary>
    static GameObject WeaponPrefab(string name)
    {
        var weapon = EngineHost.NewPrefab(name);
        weapon.AddComponent<Weapon>();
        weapon.AddComponent<InventoryItem>();
        weapon.AddComponent<WeaponUpgrade>();
        return weapon;
    }

    /// <summary>
    /// Shared by the player and the enemies. Both bones sit 1.6 units above the prefab origin, and
    /// the enemy's Head is later found among them by name. Enemies pass a null controller here, and
    /// Enemy sets it afterwards.
    /// </summary>
    static GameObject Character<T>(string name, RuntimeAnimatorController controller) where T : Component
    {
        var go = EngineHost.NewPrefab(name);
        go.AddComponent<Animator>().runtimeAnimatorController = controller;
        go.AddComponent<T>();
        go.AddComponent<Inventory>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<AudioSource>();
        foreach (var bone in new[] { "Head", "Spine1" })
        {
            Go(bone, go.transform, Vector3.up * 1.6f);
        }
        return go;
    }

    /// <summary>
    /// One Cover per x, all at depth z under the manager. StartCover is always the second entry, so
    /// xs needs at least two values or the index throws. For example, xs -6, -2, 6 gives a start
    /// cover at x -2.
    /// </summary>
    static T Covers<T>(string name, Transform parent, float z, params float[] xs) where T : CoverManager
    {
        var manager = Go(name, parent).AddComponent<T>();
        manager.Covers = new Cover[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            manager.Covers[i] = Go("Cover" + i, manager.transform, new Vector3(xs[i], 0, z)).AddComponent<Cover>();
        }
        manager.StartCover = manager.Covers[1];
        return manager;
    }

    // An enemy prefab: controller, animator parameters, health and one weapon.
    static GameObject Enemy<T, TAnimator>(GameObject weapon) where T : EnemyController where TAnimator : Component
    {
        // The controller is assigned only after the component exists, because Animators.Enemy
        // needs enemy.Type, which is read from the component instance.
        var enemy = Character<T>(typeof(T).Name, null).GetComponent<T>();
        enemy.GetComponent<Animator>().runtimeAnimatorController = Animators.Enemy(enemy.Type);
        enemy.gameObject.AddComponent<TAnimator>();
        enemy.gameObject.AddComponent<Health>();
        enemy.gameObject.AddComponent<Rigidbody>();
        // Head refers to the bone that Character created under this name.
        enemy.Head = enemy.transform.Find("Head");
        enemy.WeaponPrefabs = new[] { weapon };
        return enemy.gameObject;
    }

    static GameObject Soldier()
    {
        return Enemy<SoldierController, SoldierAnimatorManager>(WeaponPrefab("SoldierRifle"));
    }

    // A grenade man whose grenade flies in an arc to its target (at speed units a second) and blows
    // up 2 s after the throw.
    static GameObject GrenadeMan(float speed = 20)
    {
        var explosion = EngineHost.NewPrefab("GrenadeExplosion").AddComponent<TypedExplosion>();
        explosion.Type = ExplosionType.EnemyGrenade;
        explosion.DamageType = DamageTypes.Explosion;
        var grenade = EngineHost.NewPrefab("Grenade").AddComponent<GrenadeBullet>();
        // The curve runs 0, 1, 0 over its span and peaks at 0.5, which is why the test below
        // expects the grenade's highest point midway.
        grenade.Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        grenade.Explosions = new[] { explosion.gameObject };
        grenade.LifeTime = 2;
        grenade.Speed = speed;
        var hand = WeaponPrefab("GrenadeHand");
        hand.AddComponent<Skill.Framework.Behaviors.DelayRender>();
        // The grenade prefab becomes the hand weapon's selected projectile. DelayRender is added
        // to the hand prefab only.
        hand.GetComponent<Weapon>().SelectedProjectile.Prefab = grenade.gameObject;
        return Enemy<GrenadeController, GrenadeAnimatorManager>(hand);
    }

    static GameObject MmgMan()
    {
        return Enemy<MmgController, MmgAnimatorManager>(WeaponPrefab("Mmg"));
    }

    // The level as its scene holds it: one stage of one wave of these enemies, one alive at a time,
    // the player's covers at z 0 and the enemies' covers at z 20 (at x -4, 0 and 4 unless given), the
    // enemies starting at z 30. Returns the first enemy once it is spawned.
    EnemyController StartLevel(GameObject enemy, int count = 1, params float[] enemyCovers)
    {
        // Scene-wide objects that the level expects to exist before it wakes, the same ones
        // CheckServerTests creates.
        new GameObject("Global").AddComponent<GlobalSettings>();
        new GameObject("Strings").AddComponent<TextManager>();
        new GameObject("GameClock").AddComponent<GameClock>();
        var database = new GameObject("Database");
        // The database stays inactive until all of its data children and components are added.
        // Area is its first child, so GetChild(0) below puts Stage under Area.
        database.SetActive(false);
        Go("Area", database.transform).AddComponent<AreaData>().Id = 1;
        var stage = Go("Stage", database.transform.GetChild(0)).AddComponent<StageData>();
        stage.Id = 11002;
        // MaxAlive 1 with SpawnCount count means that a count of 2 spawns the second enemy only
        // after the first has died, as WaveSpawnsTheNextSoldierOnlyWhenTheFirstIsDead checks.
        stage.Waves = new[] { new EnemyWave { MaxAlive = 1, Enemies = new[] { new EnemySpawnObject { Type = enemy.GetComponent<EnemyController>().Type, SpawnCount = count } } } };
        var character = Go("Character", database.transform).AddComponent<CharacterData>();
        character.Id = 1001;
        var player = Character<PlayerController>("Player", Animators.Player(false)).GetComponent<PlayerController>();
        player.gameObject.AddComponent<PlayerAnimatorManager>();
        var health = player.gameObject.AddComponent<PlayerHealth>();
        // With 1000 health, the exact damage check in the grenade test comes to 890 left.
        health.InitialHealth = health.MaxHealth = 1000;
        player.gameObject.AddComponent<PlayerDialog>();
        player.WeaponPrefab = WeaponPrefab("Rifle");
        player.GrenadePrefab = WeaponPrefab("Launcher");
        player.GrenadePrefab.AddComponent<Renderer>();
        // The player is registered under the character data's PlayerCharacterPath rather than
        // placed in the scene.
        EngineHost.RegisterResource(character.PlayerCharacterPath, player.gameObject);
        var booster = Go("Booster", database.transform).AddComponent<BoosterData>();
        booster.Id = 2001;
        booster.Price = 100;
        var db = database.AddComponent<Database>();
        // The four price-data components are assigned straight to Database's fields instead of
        // being found by the component.
        db._ArmorPriceData = database.AddComponent<ArmorPriceData>();
        db._MortarPriceData = database.AddComponent<MortarPriceData>();
        db._GrenadePriceData = database.AddComponent<GrenadePriceData>();
        db._ChangeCharacterPrice = database.AddComponent<ChangeCharacterPriceData>();
        database.SetActive(true);

        // The level stays inactive until every object and reference is set, then wakes all at once
        // at the SetActive(true) below.
        var level = new GameObject("Level");
        level.SetActive(false);
        var camera = Go("MainCamera", level.transform, new Vector3(0, 10, -10));
        camera.AddComponent<Camera>();
        var game = Go("GameController", level.transform).AddComponent<GameController>();
        game.gameObject.AddComponent<Fading>();
        game.PlayerCamera = camera.AddComponent<PlayerCamera>();
        game.MortarItemPrefab = EngineHost.NewPrefab("MortarItem");
        game.MortarItemPrefab.AddComponent<MortarItem>();
        game.GrenadeItemPrefab = EngineHost.NewPrefab("GrenadeItem");
        game.GrenadeItemPrefab.AddComponent<GrenadeItem>();
        game.ArmorItemPrefab = EngineHost.NewPrefab("ArmorItem");
        game.ArmorItemPrefab.AddComponent<ArmorItem>();
        game.ChangeCharacterItemPrefab = EngineHost.NewPrefab("ChangeCharItem");
        game.ChangeCharacterItemPrefab.AddComponent<ChangeCharItem>();
        var host = Go("LocationHost", level.transform).AddComponent<LocationHost>();
        _Location = Go("Location", host.transform).AddComponent<Location>();
        // Player covers lie at x -6, -2 and 6 on z 0. The start cover is therefore x -2, matching
        // PlayerStart's x, and Covers[2] at x 6 is the far cover the first test moves to.
        _Location.PlayerCovers = Covers<CoverManager>("PlayerCovers", _Location.transform, 0, -6, -2, 6);
        // The MMG test passes -4 and 4, so its location has only two covers and its start cover is
        // at x 4.
        var spawn = Covers<SpawnLocation>("EnemyCovers", _Location.transform, 20, enemyCovers.Length > 0 ? enemyCovers : new float[] { -4, 0, 4 });
        spawn.EnemyStarts = new[] { Go("Start", spawn.transform, new Vector3(0, 0, 30)).transform };
        _Location.EnemyLocations = new[] { spawn };
        _Location.Spawner = Go("Spawner", _Location.transform).AddComponent<EnemySpawner>();
        _Location.StartCutscene = Go("Cutscene", _Location.transform).AddComponent<Skill.Framework.Sequence.Matinee>();
        _Location.PlayerStartPoint = Go("PlayerStart", _Location.transform, new Vector3(-2, 0, -2)).transform;
        host.Locations = new[] { _Location };
        Go("EnemySpawnerFeed", level.transform).AddComponent<EnemySpawnerFeed>();
        // The host knows just this one prefab, filed under the prefab's own enemy type, the same
        // type the wave asks for.
        Go("EnemyHost", level.transform).AddComponent<EnemyHost>().Enemies = new[]
        {
            new EnemyHost.EnemyInfo { Type = enemy.GetComponent<EnemyController>().Type, Prefabs = new[] { enemy } }
        };
        var dialog = Go("EnemyDialog", level.transform);
        // Four dialog persons with ids 0 to 3 and no audio groups.
        for (int i = 0; i < 4; i++)
        {
            var person = Go("Person" + i, dialog.transform).AddComponent<EnemyDialogPerson>();
            person.PersonId = i;
            person.AudioGroups = new EnemyDialogPerson.AudioGroup[0];
        }
        dialog.AddComponent<EnemyDialog>();
        Go("GameInput", level.transform).AddComponent<GameInput>();
        Go("PauseMenu", level.transform).AddComponent<PauseMenu>();
        var picker = Go("EnemyPicker", level.transform).AddComponent<EnemyPicker>();
        picker.TargetUI = Go("Target", picker.transform).AddComponent<RectTransform>();
        picker.HealthFill = Go("Health", picker.transform).AddComponent<Image>();
        picker.QualityCamera = camera.AddComponent<Skill.Framework.Modules.ScreenQualityCamera>();
        level.SetActive(true);

        // Waits up to 5 for the first spawn. The wave allows one enemy alive at a time, so the
        // random pick returns the enemy just spawned.
        Until(() => ActorManager.EnemyAliveCount > 0, 5);
        _Player = ActorManager.Player;
        return (EnemyController)ActorManager.GetRandomAliveEnemy();
    }

    // Down in cover the player's guard keeps the bullets off; leaning out, they hit.
    [Fact]
    public void SoldierShootsThePlayerLeaningOutAndMovesWhenThePlayerTakesTheFarCover()
    {
        var soldier = StartLevel(Soldier());

        // After firing starts, a further 5 of plain waiting must leave the player's health
        // untouched, and only the Up input lets the damage through.
        Assert.True(Until(() => soldier.Weapon.IsFiring, 20));
        Until(() => false, 5);
        Assert.Equal(_Player.Health.MaxHealth, _Player.Health.CurrentHealth);
        GameInput.ManulaDirection(GameInput.InputDirection.Up);
        Assert.True(Until(() => _Player.Health.CurrentHealth < _Player.Health.MaxHealth, 20));
        Assert.Equal("Shoot", soldier.Behavior.CurrentState.Name);
        // The cover held is recorded before the player moves, so the next wait detects any change
        // of cover.
        Cover held = soldier.CurrentCover;

        // Right moves the player from x -2 to the far cover at x 6, which the last assertion
        // checks.
        GameInput.ManulaDirection(GameInput.InputDirection.Right);
        Assert.True(Until(() => soldier.CurrentCover != held, 20));
        Assert.Equal(_Location.PlayerCovers.Covers[2], _Player.CurrentCover);
    }

    [Fact]
    public void SoldierStopsFiringAtOnceWhenThePlayerDies()
    {
        var soldier = StartLevel(Soldier());
        Assert.True(Until(() => soldier.Weapon.IsFiring, 20));

        GameController.Instance.KillPlayer();
        // A single frame after KillPlayer is all the soldier gets to return to Idle and stop
        // firing.
        EngineHost.Frame();

        Assert.Equal("Idle", soldier.Behavior.CurrentState.Name);
        Assert.False(soldier.Weapon.IsFiring);
    }

    [Fact]
    public void PlayersShotsKillThePickedSoldierAndTheKillEndsTheWave()
    {
        var soldier = StartLevel(Soldier());
        int killed = 0;
        // The handler is kept in a local so it can be removed afterwards; GameEvents.EnemyKilled
        // is reached through the type, so the handler would otherwise stay attached for later
        // tests.
        GameEvents.EnemyKilledEventHandler count = args => killed++;
        GameEvents.EnemyKilled += count;
        // Waits until the soldier is shooting, so that it is out of cover and at its FireTarget.
        Until(() => soldier.Behavior != null && soldier.Behavior.CurrentState.Name == "Shoot", 10);

        // Touching the soldier's FireTarget on screen picks it; Up then makes the player fire at
        // the picked enemy.
        var screen = Camera.main.WorldToScreenPoint(soldier.FireTarget);
        EngineHost.Touch(0, new Vector2(screen.x, screen.y), TouchPhase.Began);
        GameInput.ManulaDirection(GameInput.InputDirection.Up);
        bool dead = Until(() => soldier.Health.IsDead, 10);
        // An extra 0.1 lets the kill's follow-up run before the event handler is removed and the
        // counts are read.
        Until(() => false, 0.1f);
        GameEvents.EnemyKilled -= count;

        Assert.True(dead);
        Assert.Equal(1, killed);
        Assert.Equal(1, GameController.Instance.DeadCount);
        Assert.Equal(0, ActorManager.EnemyAliveCount);
        // With the only enemy of the only wave dead, the level ends, which shows as PlayerQuit.
        Assert.True(PauseMenu.Instance.PlayerQuit);
    }

    [Fact]
    public void WaveSpawnsTheNextSoldierOnlyWhenTheFirstIsDead()
    {
        // Two soldiers with one allowed alive. After the first kill exactly one is alive again and
        // the level goes on; after the second kill the level ends with DeadCount 2.
        StartLevel(Soldier(), 2);
        Until(() => false, 3);
        Assert.Equal(1, ActorManager.EnemyAliveCount);

        ActorManager.KillAllEnemies();
        Until(() => false, 1);
        Assert.Equal(1, ActorManager.EnemyAliveCount);
        Assert.False(PauseMenu.Instance.PlayerQuit);

        ActorManager.KillAllEnemies();
        Until(() => false, 1);
        Assert.True(PauseMenu.Instance.PlayerQuit);
        Assert.Equal(2, GameController.Instance.DeadCount);
    }

    [Fact]
    public void GrenadeMansGrenadeBlastsThePlayerInCover()
    {
        var enemy = StartLevel(GrenadeMan());

        Assert.True(Until(() => _Player.Health.CurrentHealth < _Player.Health.MaxHealth, 20));
        Assert.Equal("Shoot", enemy.Behavior.CurrentState.Name);
        // The blast takes exactly 110, leaving 890 of 1000.
        Assert.Equal(_Player.Health.MaxHealth - 110, _Player.Health.CurrentHealth);
    }

    // Thrown from afar (2 s in the air), the grenade flies highest midway between the thrower and
    // the player's cover.
    [Fact]
    public void GrenadeThrownFromAfarFliesHighestMidway()
    {
        var enemy = StartLevel(GrenadeMan(10));
        GrenadeBullet grenade = null;
        // Waits up to 20 for a thrown grenade to exist.
        Assert.True(Until(() => (grenade = Object.FindObjectOfType<GrenadeBullet>()) != null, 20));
        // The midpoint in z between the thrower and the grenade's target. For example, an enemy at
        // z 20 and a target at z 0 give 10, so the highest point must lie between 9 and 11.
        float middle = (enemy.transform.position.z + grenade.Target.Value.z) / 2;

        Vector3 top = grenade.transform.position;
        Until(() =>
        {
            // A destroyed grenade compares equal to null, which ends the wait early; the 3 allowed
            // covers the grenade's 2 s lifetime.
            if (grenade == null)
            {
                return true;
            }
            // Keeps the highest position seen over all frames of the flight.
            top = grenade.transform.position.y > top.y ? grenade.transform.position : top;
            return false;
        }, 3);
        Assert.InRange(top.z, middle - 1, middle + 1);
    }

    // A slow mover (the MMG man) is sent where three covers are; where no location has three, he
    // comes to one of two and fires from it.
    [Fact]
    public void MmgManComesToALocationOfTwoCoversAndFires()
    {
        // Only the enemy covers at x -4 and 4 are given, so no location has three covers.
        var mmg = StartLevel(MmgMan(), 1, -4, 4);

        Assert.NotNull(mmg);
        Assert.True(Until(() => mmg.Weapon.IsFiring, 20));
        Assert.NotNull(mmg.CurrentCover);
    }
}
