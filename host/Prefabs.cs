/*
 * Builds, once at startup, every prefab the game instantiates, and registers the images and
 * character prefabs that are later loaded by resource path. Register first registers the resource
 * names, then builds the shared pieces (barrier, music, ads, mortar), the boosters, the pickup
 * items, one EnemyInfo per enemy type and the menus' list items, and keeps each in a static field.
 * Player and Enemy assemble the characters, giving each its weapons through Weapon, and every
 * finished prefab passes through Done. Register must run before StartScene.Build, because that
 * catalogue reads Prefabs.Boosters and names the paths registered here.
 */
using Skill.Framework;
using Skill.Framework.Behaviors;
using Skill.Framework.Weapons;
using UnityEngine;

/// <summary>
/// The prefabs the code instantiates (characters, enemies, level items, boosters and the
/// menu's list items) and the Resources it loads by name. Built once: prefabs outlive scenes.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Ordered SlowMotion, RechargeLife, PlayerSpeed, ExplosionBlock, FakeEnemies; StartScene looks
    /// up a booster's prefab as Boosters[(int)type - 1], so this order must follow BoosterType's
    /// values, and the indexes 0 and 3 used below rely on it too.
    /// </summary>
    public static GameObject[] Boosters;
    /// <summary>
    /// Barrier is also used inside another prefab: it becomes the ExplosionBlock booster's
    /// BarrierPrefab.
    /// </summary>
    public static GameObject MortarItem, GrenadeItem, ArmorItem, ChangeCharItem, Mortar, Barrier;
    /// <summary>
    /// Prefabs for the menus' lists; each one is made by Ui and finished by Done.
    /// </summary>
    public static GameObject AreaButton, StageItem, BoosterItem, CreditsPackage, ScoreItem, CharacterItem, Circle, NotificationItem, AdManager, Music;
    public static EnemyHost.EnemyInfo[] Enemies;

    public static void Register()
    {
        // These ids match the Characters table in StartScene, which asks for these three paths per
        // character; for 1002 they are Characters/Player1002, Characters/Menu1002 and
        // Characters/Image1002.
        foreach (var id in new[] { 1001, 1002, 1003, 10010 })
        {
            EngineHost.RegisterResource("Characters/Player" + id, Player(id));
            EngineHost.RegisterResource("Characters/Menu" + id, MenuCharacter(id));
            EngineHost.RegisterResource("Characters/Image" + id, B.Sprite());
        }
        // The last part of each path is the weapon-image name that a character row in StartScene
        // gives.
        foreach (var path in new[] { "Weapons/Rifle", "Weapons/MachineGun", "Weapons/Shotgun", "Weapons/AssaultRifle" })
        {
            EngineHost.RegisterResource(path, B.Sprite());
        }
        // Three areas of five images each, Areas/Area1_1 to Areas/Area3_5; the catalogue only uses
        // the _1 image of each area.
        for (int a = 1; a <= 3; a++)
        {
            for (int i = 1; i <= 5; i++)
            {
                EngineHost.RegisterResource("Areas/Area" + a + "_" + i, B.Sprite());
            }
        }
        // Booster images for ids 2001 to 2005, the ids of StartScene's booster rows.
        for (int id = 2001; id <= 2005; id++)
        {
            EngineHost.RegisterResource("Boosters/Booster" + id, B.Sprite());
        }

        // Built before the boosters, since the ExplosionBlock booster keeps a reference to it.
        Barrier = Make<BlockPart>("Barrier").gameObject;
        Barrier.AddComponent<Rigidbody>();
        Barrier.AddComponent<BoxCollider>();
        Music = Make<AudioSource>("Music").gameObject;
        Music.AddComponent<Skill.Framework.Audio.AudioController>();
        AdManager = Make<Skill.Ads.AdvertisementManager>("AdManager").gameObject;
        Mortar = Make<Mortar>("Mortar").gameObject;
        // The mortar's own blast, typed PlayerMortar and tagged Mortar; it is linked to the mortar
        // only through the Explosion field set below.
        var blast = Make<TypedExplosion>("MortarExplosion");
        blast.Type = ExplosionType.PlayerMortar;
        blast.DamageTag = "Mortar";
        blast.DamageType = DamageTypes.Explosion;
        Mortar.GetComponent<Mortar>().Explosion = blast.gameObject;
        Boosters = new[]
        {
            Make<SlowMotionBooster>("SlowMotionBooster").gameObject, Make<RechargeLifeBooster>("RechargeLifeBooster").gameObject,
            Make<PlayerSpeedBooster>("PlayerSpeedBooster").gameObject, Make<ExplosionBlockBooster>("ExplosionBlockBooster").gameObject,
            Make<FakeEnemiesBooster>("FakeEnemiesBooster").gameObject,
        };
        // The indexes follow the array just built: 0 is the slow-motion booster and 3 the
        // explosion-block booster.
        Boosters[0].GetComponent<SlowMotionBooster>().IgnoreTimeScale = true;
        Boosters[3].GetComponent<ExplosionBlockBooster>().BarrierPrefab = Barrier;
        MortarItem = Make<MortarItem>("MortarItem").gameObject;
        GrenadeItem = Make<GrenadeItem>("GrenadeItem").gameObject;
        ArmorItem = Make<ArmorItem>("ArmorItem").gameObject;
        ChangeCharItem = Make<ChangeCharItem>("ChangeCharItem").gameObject;
        // Each type is paired with its controller and animator manager; the shotgun man reuses the
        // soldier's animator manager.
        Enemies = new[]
        {
            Enemy<SoldierController, SoldierAnimatorManager>(EnemyType.Soldier),
            Enemy<GrenadeController, GrenadeAnimatorManager>(EnemyType.GrenadeMan),
            Enemy<RpgController, RpgAnimatorManager>(EnemyType.RpgMan),
            Enemy<MmgController, MmgAnimatorManager>(EnemyType.MmgMan),
            Enemy<ShotGunController, SoldierAnimatorManager>(EnemyType.ShotgunMan),
        };

        // Every list item follows the same steps: Ui makes it, a Button wired to the item's own
        // handler is added, its child parts are attached, and Done comes last.
        var area = Ui<AreaSelectButton>("Area");
        B.On(B.Add<UnityEngine.UI.Button>(area.gameObject), area.Click);
        area.Lock = B.Go("Lock", area);
        AreaButton = Done(area);
        var stage = Ui<StageItem>("Stage");
        B.On(B.Add<UnityEngine.UI.Button>(stage.gameObject), stage.Select);
        StageItem = Done(stage);
        // The booster item has a price panel with a label, plus separate Buy and Equip buttons,
        // each with its own text label and wired to the item's Buy and Equip.
        var booster = Ui<BoosterUpgradeItem>("Booster");
        B.On(B.Add<UnityEngine.UI.Button>(booster.gameObject), booster.Select);
        booster.PriceInfo = B.Go("PriceInfo", booster);
        booster.Price = B.Label("Price", booster.PriceInfo.transform);
        booster.BuyButton = B.Btn("Buy", booster, booster.Buy);
        booster.BuyText = B.Label("BuyText", booster.BuyButton);
        booster.EquipButton = B.Btn("Equip", booster, booster.Equip);
        booster.EquipText = B.Label("EquipText", booster.EquipButton);
        BoosterItem = Done(booster);
        var package = Ui<CreditsPackage>("Package");
        B.On(B.Add<UnityEngine.UI.Button>(package.gameObject), package.Buy);
        CreditsPackage = Done(package);
        ScoreItem = Done(Ui<ScoreItem>("Score"));
        var character = Ui<CharacterItem>("Character");
        B.On(B.Add<UnityEngine.UI.Button>(character.gameObject), character.Select);
        // Two stat bars, each made by Bar with a Value label.
        character.Health = Bar("Health", character);
        character.Energy = Bar("Energy", character);
        CharacterItem = Done(character);
        // A bare RectTransform prefab with no script of its own.
        Circle = Done(Make<RectTransform>("Circle"));
        var notification = Ui<Skill.Ads.NotificationItem>("Notification");
        B.Add<UnityEngine.UI.Button>(notification.gameObject);
        NotificationItem = Done(notification);
    }

    /// <summary>
    /// Public so other code can build the same bar: an EnergyBar under the given parent, with a
    /// label named Value as its Text.
    /// </summary>
    public static EnergyBar Bar(string name, Component parent)
    {
        var bar = B.Make<EnergyBar>(name, parent);
        bar.Text = B.Label("Value", bar);
        return bar;
    }

    /// <summary>
    /// Every non-UI prefab starts here: the named prefab object with the component T on it, and T
    /// is returned.
    /// </summary>
    static T Make<T>(string name) where T : Component
    {
        return B.Add<T>(B.Prefab(name));
    }

    // A UI prefab: laid out by a RectTransform.
    static T Ui<T>(string name) where T : Component
    {
        // The RectTransform goes on first, then T, the item's own script, which is returned for
        // wiring.
        var go = B.Prefab(name);
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    static GameObject Done(Component c)
    {
        // Called once per prefab, after all its parts are added; it returns the GameObject that
        // the static fields and EnemyInfo hold.
        B.Fill(c.gameObject);
        return c.gameObject;
    }

    // A weapon a character carries: an inventory item with its side offsets and upgrade table,
    // firing one shot a pull (automatic) or until stopped. With a blast, it fires a projectile that
    // explodes: a rocket flying straight for the rocket man, else a grenade flying in an arc that
    // blows up 3 s after the throw (the enemies': 4 s, marked on the screen).
    static GameObject Weapon(string name, ExplosionType? blast, int automatic = 1)
    {
        // Every weapon gets an inventory item, side info and an audio source; only weapons without
        // a blast also get an upgrade table.
        var w = Make<Weapon>(name);
        B.Add<InventoryItem>(w.gameObject);
        B.Add<WeaponSideInfo>(w.gameObject);
        B.Add<AudioSource>(w.gameObject);
        if (blast == null)
        {
            B.Add<WeaponUpgrade>(w.gameObject);
        }
        else
        {
            // Named after the weapon, for example GrenadeLauncher1001Explosion.
            var explosion = Make<TypedExplosion>(name + "Explosion");
            explosion.Type = blast.Value;
            explosion.DamageType = DamageTypes.Explosion;
            Bullet bullet;
            // Only EnemyRpg fires a plain Bullet; PlayerGrenade and EnemyGrenade both take the
            // grenade branch.
            if (blast == ExplosionType.EnemyRpg)
            {
                bullet = Make<Bullet>(name + "Rocket");
            }
            else
            {
                // The Renderer and DelayRender go on the weapon itself, not on the projectile.
                B.Add<Renderer>(w.gameObject);
                B.Add<DelayRender>(w.gameObject);
                explosion.DamageTag = "Grenade";
                var grenade = Make<GrenadeBullet>(name + "Grenade");
                grenade.LifeTime = 3;
                // The height over the flight: 0 at the throw, a peak of 1 halfway through, and
                // back to 0 at the end, which gives the arc.
                grenade.Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
                if (blast == ExplosionType.EnemyGrenade)
                {
                    // The game's marker of a grenade coming, pulsing faster as its fuse burns; a
                    // second longer, and a blast that doesn't reach the next cover, let a player
                    // who sees it get away.
                    B.Add<GrenadeExpUI>(grenade.gameObject).ScaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
                    // This overrides the 3 set above, so player grenades keep 3 s.
                    grenade.LifeTime = 4;
                    explosion.Radius = 1.5f;
                    explosion.FalloffRadius = 3;
                }
                bullet = grenade;
            }
            // Set after both branches so that rocket and grenade alike carry the explosion.
            bullet.Explosions = new[] { explosion.gameObject };
            w.SelectedProjectile.Prefab = bullet.gameObject;
        }
        // Player weapons use the default of 1; the enemies' plain guns pass 0.
        w.Automatic = automatic;
        // Every weapon, with or without a blast, fires from its Muzzle child.
        w.SelectedProjectile.SpawnPoint = B.Go("Muzzle", w).transform;
        return Done(w);
    }

    static GameObject Player(int id)
    {
        var go = B.Prefab("Player" + id);
        // 1002 gets MarcusController and 1003 RobocopController; 1001 and 10010 both get the plain
        // PlayerController.
        var player = id == 1002 ? go.AddComponent<MarcusController>() : id == 1003 ? go.AddComponent<RobocopController>() : go.AddComponent<PlayerController>();
        // The flag is true only for 1003.
        B.Add<Animator>(go).runtimeAnimatorController = Animators.Player(id == 1003);
        B.Add<PlayerAnimatorManager>(go);
        var health = B.Add<PlayerHealth>(go);
        health.InitialHealth = health.MaxHealth = 1250;
        B.Add<PlayerDialog>(go);
        B.Add<Inventory>(go);
        B.Add<CapsuleCollider>(go);
        B.Add<LeanOffsetManager>(go);
        // A second collider, named Guard, on a child object, separate from the body collider
        // above.
        B.Make<CapsuleCollider>("Guard", go.transform);
        // Named per character, for example Weapon1001 and GrenadeLauncher1001; the gun has no
        // blast, and the launcher throws PlayerGrenade grenades.
        player.WeaponPrefab = Weapon("Weapon" + id, null);
        player.GrenadePrefab = Weapon("GrenadeLauncher" + id, ExplosionType.PlayerGrenade);
        foreach (var bone in new[] { "Spine1", "Head", "Hip", "LeftProp", "RightProp" })
        {
            B.Go(bone, go.transform);
        }
        return Done(player);
    }

    static GameObject MenuCharacter(int id)
    {
        // Unlike the other prefabs, the menu character is returned without passing through Done.
        var go = B.Prefab("Menu" + id);
        B.Add<Animator>(go);
        B.Add<MenuCharacterAnimatorManager>(go);
        return go;
    }

    static EnemyHost.EnemyInfo Enemy<TController, TAnimator>(EnemyType type) where TController : EnemyController where TAnimator : EnemyAnimatorManager
    {
        // The prefab is named after the enum value, for example Soldier, and its weapon adds
        // Weapon, giving SoldierWeapon.
        var go = B.Prefab(type.ToString());
        B.Add<Animator>(go).runtimeAnimatorController = Animators.Enemy(type);
        B.Add<TAnimator>(go);
        B.Add<Health>(go);
        B.Add<Inventory>(go);
        B.Add<CapsuleCollider>(go);
        B.Add<Rigidbody>(go);
        B.Add<PitchListener>(go);
        B.Add<AudioSource>(go);
        var enemy = B.Add<TController>(go);
        enemy.Head = B.Go("Head", go.transform).transform;
        // One weapon each: the grenade man throws EnemyGrenade grenades, the rpg man fires
        // EnemyRpg rockets, and the rest carry a plain gun with Automatic 0.
        enemy.WeaponPrefabs = new[]
        {
            type == EnemyType.GrenadeMan ? Weapon(type + "Weapon", ExplosionType.EnemyGrenade)
                : type == EnemyType.RpgMan ? Weapon(type + "Weapon", ExplosionType.EnemyRpg) : Weapon(type + "Weapon", null, 0),
        };
        // Their rifles and shotguns fire 4 rounds a second; the MMG man's burst is long enough for
        // his sweep, from a cover beside the player's, to reach the far one.
        var projectile = enemy.WeaponPrefabs[0].GetComponent<Weapon>().SelectedProjectile;
        if (type == EnemyType.MmgMan)
        {
            // 60 rounds at 0.15 s apart last about 9 s (59 × 0.15 = 8.85), at 3 damage each.
            projectile.ClipSize = projectile.ClipAmmo = 60;
            projectile.FireInterval = 0.15f;
            projectile.InstantHitDamage = 3;
        }
        else if (type != EnemyType.GrenadeMan && type != EnemyType.RpgMan)
        {
            // 0.25 s apart gives the 4 rounds a second noted above, at 2 damage each; grenade and
            // rpg weapons keep their defaults.
            projectile.FireInterval = 0.25f;
            projectile.InstantHitDamage = 2;
        }
        // Each type has a one-element Prefabs array.
        return new EnemyHost.EnemyInfo { Type = type, Prefabs = new[] { Done(enemy) } };
    }
}
