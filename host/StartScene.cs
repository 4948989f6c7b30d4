/*
 * Sets up the first scene. Build creates the game's singletons, each on its own named object; it
 * reads the language setting once and passes it to the text, notification and ad managers, builds
 * the catalogue, and finally makes the splash the front display. Catalogue turns the static tables
 * below into ItemData children of a Database object: areas with their stages nested under them,
 * then characters, boosters and four missions. The resource paths it stores are the ones
 * Prefabs.Register registers, and booster prefabs come from Prefabs.Boosters, so Register must
 * already have run.
 */
using Skill.Framework.UI;
using UnityEngine;

/// <summary>
/// The first scene: the game's singletons, the Database with its catalogue as child objects, and
/// the splash that moves on to the main menu.
/// </summary>
public static class StartScene
{
    // Area: id, price, unlock XP level, base enemy health.
    static readonly int[][] Areas = { new[] { 1, 0, 1, 0 }, new[] { 2, 5000, 3, 30 }, new[] { 3, 15000, 5, 60 } };

    // Stage: id, combat type, booster reward, grenade/mortar reward (1/2), xp, score, duration,
    // waves ("location:enemies|…", enemies S Soldier, G GrenadeMan, R RpgMan, M MmgMan, H ShotgunMan
    // with the spawn count, in Arena and Resistance the most alive at once).
    static readonly object[][] Stages =
    {
        // The first stage: one wave, as its tutorial turns picking off at each location.
        new object[] { 11001, CombatType.Normal, BoosterType.None, 0, 100, 500, 120, "0:S3" },
        new object[] { 11002, CombatType.Normal, BoosterType.SlowMotion, 0, 150, 600, 120, "0:S2,H1|1:S2,G1" },
        new object[] { 11003, CombatType.Normal, BoosterType.None, 1, 200, 700, 120, "0:S2,G1|1:S3,H1|0:S2,R1" },
        new object[] { 11004, CombatType.TimeLimit, BoosterType.None, 0, 250, 800, 180, "0:S3,G1|1:S2,R1" },
        new object[] { 11005, CombatType.Resistance, BoosterType.None, 2, 300, 900, 300, "0:S1,G1,R1,H1" },
        new object[] { 11006, CombatType.Normal, BoosterType.None, 0, 300, 900, 120, "0:S3,G1|1:S2,H1" },
        new object[] { 11007, CombatType.Normal, BoosterType.None, 0, 300, 900, 120, "0:S2,H1|1:S2,R1" },
        new object[] { 11008, CombatType.TimeLimit, BoosterType.None, 0, 300, 900, 180, "0:S3,H1|1:S2,G1" },
        new object[] { 11009, CombatType.Normal, BoosterType.None, 0, 350, 1000, 120, "0:S2,G1|1:S2,M1" },
        new object[] { 11010, CombatType.Resistance, BoosterType.None, 0, 350, 1000, 300, "0:S1,G1,R1,H1" },
        new object[] { 11011, CombatType.Normal, BoosterType.None, 0, 400, 1100, 120, "0:S3,R1|1:S2,H1,M1" },
        new object[] { 11012, CombatType.Arena, BoosterType.None, 0, 0, 0, 120, "0:S1,G1,R1,H1,M1" },
        new object[] { 12001, CombatType.Normal, BoosterType.RechargeLife, 0, 300, 1000, 120, "0:S3,H1|1:S2,M1" },
        new object[] { 12002, CombatType.TimeLimit, BoosterType.None, 0, 350, 1100, 240, "0:S3,R1|1:H2,M1" },
        new object[] { 12003, CombatType.Resistance, BoosterType.None, 0, 400, 1200, 300, "0:S1,G1,R1,M1" },
        new object[] { 12004, CombatType.Arena, BoosterType.None, 0, 0, 0, 120, "0:S1,G1,R1,H1,M1" },
        new object[] { 13001, CombatType.Normal, BoosterType.PlayerSpeed, 0, 450, 1400, 120, "0:S3,M1|1:H2,R1|0:S2,G1,M1" },
        new object[] { 13002, CombatType.TimeLimit, BoosterType.None, 0, 500, 1500, 240, "0:S3,R1|1:H2,M2" },
        new object[] { 13003, CombatType.Arena, BoosterType.None, 0, 0, 0, 120, "0:S1,G1,R1,H1,M1" },
    };

    // Character: id, price, weapon image, stat percents (damage, life, spread, speed).
    static readonly object[][] Characters =
    {
        new object[] { 1001, 0, "Rifle", .25f, .6f, .5f, .8f },
        new object[] { 1002, 8000, "MachineGun", .5f, .8f, .7f, .5f },
        new object[] { 1003, 15000, "Shotgun", .7f, .5f, .9f, .7f },
        new object[] { 10010, 25000, "AssaultRifle", .6f, .7f, .4f, .9f },
    };

    // Booster: id, type, price.
    static readonly object[][] Boosters =
    {
        new object[] { 2001, BoosterType.SlowMotion, 1000 },
        new object[] { 2002, BoosterType.RechargeLife, 2000 },
        new object[] { 2003, BoosterType.PlayerSpeed, 2000 },
        new object[] { 2004, BoosterType.ExplosionBlock, 3000 },
        new object[] { 2005, BoosterType.FakeEnemies, 4000 },
    };

    public static void Build()
    {
        // The texts live on the kept Global object, so they outlive the first scene.
        var global = B.Go("Global");
        global.AddComponent<GlobalSettings>();
        // Only the exact value Persian turns the Persian texts on; the same flag is passed to the
        // notification and ad managers below.
        bool persian = Program.Setting("GAME_LANGUAGE", "English") == "Persian";
        global.AddComponent<TextManager>().Persian = persian;
        Catalogue(B.Go("Database"));
        B.Go("GameClock").AddComponent<GameClock>();
        B.Go("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        B.Go("OneSignalNotification").AddComponent<OneSignalNotification>();
        B.Go("NotificationManager").AddComponent<Skill.Ads.NotificationManager>().Persian = persian;
        B.Go("AdvertisementManager").AddComponent<Skill.Ads.AdvertisementManager>().Persian = persian;
        B.Go("GameEarlyInitializer").AddComponent<GameEarlyInitializer>();
        B.Go("CheckAddStartup").AddComponent<CheckAddStartup>();
        // The splash has one default SplashImage and is the only component Display.Front returns.
        var splash = B.Go("Splash").AddComponent<LocalizedSplash>();
        splash.Images = new[] { new SplashImage() };
        B.Fill(splash.gameObject);
        Display.Front = () => new Component[] { splash };
    }

    static void Catalogue(GameObject root)
    {
        // The four price objects are children of the Database; only the mortar's gets a value
        // here, unlocking at XP level 3.
        var db = root.AddComponent<Database>();
        db._ArmorPriceData = B.Make<ArmorPriceData>("ArmorPrice", db);
        db._GrenadePriceData = B.Make<GrenadePriceData>("GrenadePrice", db);
        db._MortarPriceData = B.Make<MortarPriceData>("MortarPrice", db);
        db._ChangeCharacterPrice = B.Make<ChangeCharacterPriceData>("ChangeCharacterPrice", db);
        db._MortarPriceData.UnlockXp = 3;
        // A row such as {2, 5000, 3, 30} gives Area2: price 5000, unlocked at XP level 3, base
        // enemy health 30, image Areas/Area2_1, and texts keyed Area2Name and Area2Desc.
        foreach (var a in Areas)
        {
            var area = Item<AreaData>("Area" + a[0], db, a[0], a[1], "Areas/Area" + a[0] + "_1");
            area.KeyName = "Area" + a[0] + "Name";
            area.KeyDesc = "Area" + a[0] + "Desc";
            area.UnlockXpLevel = a[2];
            area.BaseEnemyHealth = a[3];
            // With these rows, only area 3 has GunLight on.
            area.GunLight = a[0] == 3;
            foreach (var s in Stages)
            {
                int id = (int)s[0];
                // A stage belongs to the area given by its thousands: 12003 / 1000 = 12, minus 10
                // gives area 2. Every stage row is checked against every area.
                if (id / 1000 - 10 == a[0])
                {
                    // id % 100 is the stage's number within its area, so 12003 gives Stage3 with
                    // Number 3; stages carry no price or image.
                    var stage = Item<StageData>("Stage" + id % 100, area, id, 0, string.Empty);
                    stage.Number = id % 100;
                    stage.CombatType = (CombatType)s[1];
                    stage.Booster = (BoosterType)s[2];
                    // Both flags come from the same column, so a stage can never have both
                    // rewards.
                    stage.GrenadeReward = (int)s[3] == 1;
                    stage.MortarReward = (int)s[3] == 2;
                    stage.Xp = (int)s[4];
                    stage.Score = (int)s[5];
                    stage.Duration = (int)s[6];
                    stage.Waves = Waves((string)s[7]);
                }
            }
        }
        foreach (var c in Characters)
        {
            int id = (int)c[0];
            // A row such as {1002, 8000, MachineGun, …} gives price 8000, weapon image
            // Weapons/MachineGun, and the player and menu prefabs Characters/Player1002 and
            // Characters/Menu1002.
            var ch = Item<CharacterData>("Character" + id, db, id, (int)c[1], "Characters/Image" + id);
            ch.KeyName = "Char" + id + "Name";
            ch.PlayerCharacterPath = "Characters/Player" + id;
            ch.MenuCharacterPath = "Characters/Menu" + id;
            ch.WeaponImagePath = "Weapons/" + c[2];
            ch.WPDamagePercent = (float)c[3];
            ch.LifePercent = (float)c[4];
            ch.SpreadPercent = (float)c[5];
            ch.SpeedPercent = (float)c[6];
        }
        foreach (var b in Boosters)
        {
            int id = (int)b[0];
            var booster = Item<BoosterData>("Booster" + id, db, id, (int)b[2], "Boosters/Booster" + id);
            booster.BoosterType = (BoosterType)b[1];
            booster.KeyName = "Booster" + id + "Name";
            booster.KeyDesc = "Booster" + id + "Desc";
            booster.UpgradeDesc = "Booster" + id + "Up";
            // The prefab index is the BoosterType's integer value minus one, so Prefabs.Boosters
            // must be ordered by BoosterType value.
            booster.PrefabData = Prefabs.Boosters[(int)booster.BoosterType - 1];
        }
        // One mission for each description the challenge page knows: grenade only, gun only, no
        // damage, no cover.
        for (int i = 0; i < 4; i++)
        {
            // Ids 3001 to 3004, priced at 1000 + 500 × i: 3001 costs 1000, needs 3 enemies and
            // gives 100 XP; 3004 costs 2500, needs 6 and gives 250.
            var m = Item<EnemyCounterMissionData>("Mission" + (3001 + i), db, 3001 + i, 1000 + 500 * i, string.Empty);
            m.NumberOfEnemy = 3 + i;
            m.XP = 100 + 50 * i;
            // With i = 0 only grenades are allowed, with i = 1 only guns; i = 2 allows all three
            // with CanDamage off, and i = 3 allows all three with CanCover off.
            m.Bullet = i != 0;
            m.Mortar = i > 1;
            m.Grenade = i != 1;
            m.CanDamage = i != 2;
            m.CanCover = i != 3;
            // Its prefab pays the XP its entry shows.
            var mission = B.Add<EnemyCounterMission>(B.Prefab("Mission" + m.Id));
            mission.Xp = m.XP;
            m.PrefabData = mission.gameObject;
        }
    }

    static T Item<T>(string name, Component parent, int id, int price, string image) where T : ItemData
    {
        // Each item becomes a named child of parent, so areas sit under the Database and stages
        // under their area.
        var item = B.Make<T>(name, parent);
        item.Id = id;
        item.Price = price;
        item.ImagePath = image;
        return item;
    }

    static EnemyWave[] Waves(string text)
    {
        // Waves are split on | and each one reads location:enemies; "0:S2,H1|1:S2,G1" gives two
        // waves, the first at location 0 with entries S2 and H1.
        var waves = text.Split('|');
        var result = new EnemyWave[waves.Length];
        for (int i = 0; i < waves.Length; i++)
        {
            var parts = waves[i].Split(':');
            // One entry per comma-separated token; a wave with no colon throws, because parts[1]
            // is then out of range.
            var enemies = parts[1].Split(',');
            result[i] = new EnemyWave { Location = int.Parse(parts[0]), Enemies = new EnemySpawnObject[enemies.Length] };
            for (int e = 0; e < enemies.Length; e++)
            {
                result[i].Enemies[e] = new EnemySpawnObject
                {
                    Type = (EnemyType)"SGRMH".IndexOf(enemies[e][0]),
                    SpawnCount = enemies[e][1] - '0',
                    MaxAlive = enemies[e][1] - '0',
                };
            }
        }
        return result;
    }
}
