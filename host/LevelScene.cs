/*
 * Builds the loading screen and the level scene, then points the Display hooks at delegates that
 * report what is on screen. Build adds the camera with its effect components first, then the
 * GameController with its pickup prefabs, two locations 60 units apart, and the enemy, support and
 * sound objects. The HUD, tutorials and pause menu come next, and the end board comes after them
 * because it keeps references to the pause menu and the HUD. Location, Spawn and Covers share one
 * layout: a row of three covers centred on a point, with start points placed relative to that
 * centre. Display.Front and Display.View are set only after EndScene. Each call of the Front
 * delegate reports the single topmost interface element, and View gives a one-line snapshot of a
 * running stage.
 */
using Skill.Framework;
using Skill.Framework.Modules;
using Skill.Framework.Sequence;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The loading scene and the level scene: the game controller, two locations with their covers and
/// spawn points, the enemy feed and prefabs, the camera, the HUD, the tutorials, the pause menu and
/// the end board.
/// </summary>
public static class LevelScene
{
    public static void BuildLoading()
    {
        var loading = B.Go("Loading").AddComponent<LoadingMenu>();
        loading.LoadingText = B.Label("Loading", loading);
        loading.TipsText = B.Label("Tip", loading);
        B.Fill(loading.gameObject);
        // Front is replaced here so that while loading it always returns only the loading menu;
        // Build replaces it again for the level.
        Display.Front = () => new Component[] { loading };
    }

    public static void Build()
    {
        // Everything the level needs, including the HUD, tutorials, pause menu and board, is built
        // before EndScene; the Display hooks are assigned after it.
        B.BeginScene();
        var cam = B.Go("MainCamera");
        cam.AddComponent<Camera>();
        // Kept for the GameController below, while the ScreenQualityCamera in quality is handed to
        // the EnemyPicker.
        var playerCamera = cam.AddComponent<PlayerCamera>();
        cam.AddComponent<CameraShake>();
        cam.AddComponent<IsometricCameraMotion>();
        cam.AddComponent<BloomOptimized>();
        var quality = cam.AddComponent<ScreenQualityCamera>();

        // The GameController's object also carries a Fading. It receives the player camera and the
        // four pickup item prefabs.
        var game = B.Go("GameController").AddComponent<GameController>();
        game.gameObject.AddComponent<Fading>();
        game.PlayerCamera = playerCamera;
        game.MortarItemPrefab = Prefabs.MortarItem;
        game.GrenadeItemPrefab = Prefabs.GrenadeItem;
        game.ArmorItemPrefab = Prefabs.ArmorItem;
        game.ChangeCharacterItemPrefab = Prefabs.ChangeCharItem;
        var host = B.Go("LocationHost").AddComponent<LocationHost>();
        // Index 0 lays its location out around x = 0 and index 1 around x = 60, so the two never
        // overlap.
        host.Locations = new[] { Location(host, 0), Location(host, 1) };
        B.Go("EnemySpawnerFeed").AddComponent<EnemySpawnerFeed>();
        B.Go("EnemyHost").AddComponent<EnemyHost>().Enemies = Prefabs.Enemies;
        B.Go("GameInput").AddComponent<GameInput>();
        B.Go("MortarLauncher").AddComponent<MortarLauncher>().MortarPrefab = Prefabs.Mortar;
        var utilities = B.Go("Utilities");
        utilities.AddComponent<OverClockUtility>();
        utilities.AddComponent<BarrierUtility>().BarrierPrefab = Prefabs.Barrier;
        B.Go("ShowFirstPlayedStageRewards").AddComponent<ShowFirstPlayedStageRewards>();
        B.Go("EndSlowMotion").AddComponent<EndSlowMotion>();
        B.Go("FootStepSoundManager").AddComponent<FootStepSoundManager>();
        B.Go("SlowMotionController").AddComponent<SlowMotionController>();
        var music = B.Go("GameMusicPlayer").AddComponent<GameMusicPlayer>();
        // The chained assignment stores one array instance in both Prefabs and EnglishPrefabs, so
        // both fields reference the same single-element array.
        music.Prefabs = music.EnglishPrefabs = new[] { Prefabs.Music };
        var dialog = B.Go("EnemyDialog").AddComponent<EnemyDialog>();
        // Four EnemyDialogPerson children get PersonId values 0, 1, 2 and 3, matching their names
        // Person0 to Person3.
        for (int i = 0; i < 4; i++)
        {
            B.Make<EnemyDialogPerson>("Person" + i, dialog).PersonId = i;
        }
        var picker = B.Go("EnemyPicker").AddComponent<EnemyPicker>();
        picker.QualityCamera = quality;

        // Board needs both the pause menu and the HUD, so it must be built after them; Tutorials
        // depends on neither.
        var hud = Hud();
        var tutorials = Tutorials();
        var pause = Pause();
        var board = Board(pause, hud);
        // The reward toast is hidden under the HUD, and the RewardFirstItems component on the HUD
        // object gets the toast and the label inside it.
        var toast = B.Hidden("Reward", hud);
        var rewards = hud.gameObject.AddComponent<RewardFirstItems>();
        rewards.Object = toast;
        rewards.Text = B.Label("Text", toast.transform);
        // The UpgradeWeaponDialog also lives on the HUD object and drives its own hidden
        // UpgradeYourWeapon object.
        hud.gameObject.AddComponent<UpgradeWeaponDialog>().Object = B.Hidden("UpgradeYourWeapon", hud);

        B.EndScene();
        // The delegate is evaluated on every call, so it follows the current state. It returns the
        // end board if that is active in the hierarchy, else the tutorials' top page if tutorials
        // are visible, else the pause menu's top dialog, or its top page if no dialog is open, and
        // otherwise the HUD. For example, with the pause menu open and a dialog showing, it
        // returns that dialog.
        Display.Front = () => new[]
        {
            board.Board.activeInHierarchy ? board.Board.transform : tutorials.IsVisible ? (Component)tutorials.TopPage
                : pause.IsVisible ? (pause.TopDialog != null ? (Component)pause.TopDialog : pause.TopPage) : hud,
        };
        Display.View = View;
    }

    // While a stage runs: the living enemies on the screen with the point one unit above their feet
    // (where the game puts its marks), their health and the one picked; each grenade the game marks
    // in flight with its point; the HUD's health and ammo.
    static string View()
    {
        // View returns null outside a running stage: when there is no GameController instance, no
        // player, or no main camera.
        var camera = Camera.main;
        if (GameController.Instance == null || ActorManager.Player == null || camera == null)
        {
            return null;
        }
        // Every entry is appended after two spaces, so the result is one line starting with
        // "[View]".
        var line = new System.Text.StringBuilder("[View]");
        Vector3 point;
        foreach (var enemy in ActorManager.AliveEnemies())
        {
            if (OnScreen(camera, enemy.transform.position + Vector3.up, out point))
            {
                // "(Clone)" is stripped from instantiated names so the entry shows the bare object
                // name. {1:0} and {2:0} round the coordinates to whole pixels, giving an entry
                // like "  Enemy (412 300) health 80/100 picked". The suffix appears only for the
                // EnemyPicker's selected enemy.
                line.AppendFormat("  {0} ({1:0} {2:0}) health {3:0}/{4:0}{5}", enemy.transform.name.Replace("(Clone)", string.Empty), point.x, point.y,
                    enemy.Health.CurrentHealth, enemy.Health.MaxHealth, EnemyPicker.Instance.SelectedEnemy == enemy ? " picked" : string.Empty);
            }
        }
        // isActiveAndEnabled also drops marks whose component is disabled, so only marks the game
        // is currently showing are listed.
        foreach (var mark in Object.FindObjectsOfType<GrenadeExpUI>())
        {
            if (mark.isActiveAndEnabled && OnScreen(camera, mark.transform.position, out point))
            {
                line.AppendFormat("  <Grenade> ({0:0} {1:0})", point.x, point.y);
            }
        }
        // The fills are fractions formatted as percentages, so 0.75 prints as 75%. global:: is
        // required because the method named Hud in this class would otherwise hide the Hud type.
        return line.AppendFormat("  | you: health {0:0%} ammo {1:0%}", global::Hud.Instance.HealthFill.fillAmount, global::Hud.Instance.AmmoFill.fillAmount).ToString();
    }

    static bool OnScreen(Camera camera, Vector3 position, out Vector3 point)
    {
        // WorldToScreenPoint returns pixel x and y, with z as the distance in front of the camera.
        point = camera.WorldToScreenPoint(position);
        // z > 0 rejects points behind the camera, which would otherwise project to valid-looking
        // pixels. The bounds are inclusive, so on a 960-pixel-wide screen x = 960 passes and x =
        // 1000 fails.
        return point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
    }

    // A location: the player's covers, two enemy spawn locations, the spawner and the opening
    // cutscene, laid out along x so each location has its own ground.
    static Location Location(LocationHost host, int index)
    {
        var location = B.Make<Location>("Location" + index, host);
        // For index 1 the origin is (60, 0, 0), so every position below is an offset from that
        // point.
        var origin = new Vector3(index * 60, 0, 0);
        // The player covers use gap 6, so around origin 0 they stand at x = -6, 0 and 6.
        location.PlayerCovers = Covers<CoverManager>("PlayerCovers", location, origin, 6);
        // The spawn rows are centred 5 units left and right of the origin and 9 ahead. With gap 3,
        // EnemyLeft at location 0 has covers at x = -8, -5 and -2, with z = 9.
        location.EnemyLocations = new[] { Spawn("EnemyLeft", location, origin + new Vector3(-5, 0, 9)), Spawn("EnemyRight", location, origin + new Vector3(5, 0, 9)) };
        location.Spawner = B.Make<EnemySpawner>("Spawner", location);
        location.StartCutscene = B.Make<Matinee>("StartCutscene", location);
        // The opening cutscene ends at time 2.
        location.StartCutscene.EndTime = 2;
        // The player starts 6 units behind the origin (z = -6), facing the enemy rows at z = 9.
        location.PlayerStartPoint = Point("PlayerStart", location, origin + new Vector3(0, 0, -6));
        location.SlipCover = B.Make<Cover>("SlipCover", location);
        location.SlipCover.Slip = true;
        // At x = 12 the slip cover sits outside the player cover row, which spans x = -6 to 6.
        location.SlipCover.transform.position = origin + new Vector3(12, 0, 0);
        return location;
    }

    // Enemy covers in the camera's view from the player's covers, none handed out first, the middle
    // one to stand and fire from, and where enemies come in behind them.
    static SpawnLocation Spawn(string name, Location location, Vector3 center)
    {
        var spawn = Covers<SpawnLocation>(name, location, center, 3);
        // Covers made the middle cover the start cover, so it has to be cleared after that call.
        spawn.StartCover = null;
        // Only the middle cover is changed to standing; the outer two keep the Left and Right
        // directions Covers gave them.
        spawn.Covers[1].Direction = CoverDirection.Standing;
        spawn.Covers[1].Posture = Posture.Standing;
        // Each start point is 5 units further back than the spawn centre and 2 units to one side.
        // For EnemyRight at location 0 (centre x = 5, z = 9) that gives (3, 0, 14) and (7, 0, 14).
        spawn.EnemyStarts = new[] { Point("Start0", spawn, center + new Vector3(-2, 0, 5)), Point("Start1", spawn, center + new Vector3(2, 0, 5)) };
        return spawn;
    }

    // Three covers gap apart; the player's are far enough apart that a move to a one-sided cover,
    // which stops 2 units beside it, still goes the way it was asked.
    static T Covers<T>(string name, Component parent, Vector3 center, float gap) where T : CoverManager
    {
        var manager = B.Make<T>(name, parent);
        // Always exactly three covers, and Spawn relies on index 1 being the middle one.
        manager.Covers = new Cover[3];
        for (int i = 0; i < 3; i++)
        {
            manager.Covers[i] = B.Make<Cover>("Cover" + i, manager);
            // (i - 1) * gap puts index 0 at -gap, index 1 on the centre and index 2 at +gap.
            manager.Covers[i].transform.position = center + new Vector3((i - 1) * gap, 0, 0);
            // Only index 0 faces Left; both the middle and index 2 face Right unless a caller
            // changes them, as Spawn does.
            manager.Covers[i].Direction = i == 0 ? CoverDirection.Left : CoverDirection.Right;
        }
        // The default start is the middle cover, which Spawn clears for enemy rows.
        manager.StartCover = manager.Covers[1];
        return manager;
    }

    static Transform Point(string name, Component parent, Vector3 position)
    {
        var t = B.Go(name, parent).transform;
        // This sets the world position, so callers pass absolute positions such as origin plus an
        // offset.
        t.position = position;
        return t;
    }

    static Hud Hud()
    {
        var hud = B.Go("Hud").AddComponent<Hud>();
        // The HUD's controls are all built under this Canvas.
        hud.gameObject.AddComponent<Canvas>();
        B.Btn("Pause", hud, hud.PauseGame);
        // Each Special call fills three HUD fields: the returned button object, plus the
        // SpecialButton and the locked object through the out parameters.
        hud.GrenadeButtton = Special("Grenade", hud, hud.ThrowGrenade, out hud.Grenade, out hud.DisabledGrenadeButtton);
        hud.MortarButtton = Special("Mortar", hud, hud.SpawnMortar, out hud.Mortar, out hud.DisabledMortarButtton);
        hud.BoosterButtton = Special("Booster", hud, hud.ExecuteBooster, out hud.Booster, out hud.DisabledBoosterButtton);
        hud.ChangeCharButtton = Special("ChangeCharacter", hud, hud.ChangeCharacter, out hud.ChangeChar, out hud.DisabledChangeCharButtton);
        hud.BoosterIndicator = B.Hidden("BoosterOn", hud);
        hud.Fps = B.Hidden("Fps", hud);
        // The mission text and the Success and Failed images sit under the hidden Challenge root,
        // not directly under MissionState.
        hud.MissionState = B.Make<MissionStateHud>("MissionState", hud);
        hud.MissionState.Root = B.Hidden("Challenge", hud.MissionState);
        hud.MissionState.Text = B.Label("Text", hud.MissionState.Root.transform);
        hud.MissionState.Success = B.Make<Image>("Success", hud.MissionState.Root.transform);
        hud.MissionState.Failed = B.Make<Image>("Failed", hud.MissionState.Root.transform);
        // The ManualController gets four direction buttons wired to its Up, Down, Left and Right
        // methods.
        var manual = B.Make<ManualController>("ManualController", hud);
        B.Btn("Up", manual, manual.Up);
        B.Btn("Down", manual, manual.Down);
        B.Btn("Left", manual, manual.Left);
        B.Btn("Right", manual, manual.Right);
        var kills = B.Make<DeadCount>("Kills", hud);
        kills.gameObject.AddComponent<Text>();
        kills.gameObject.AddComponent<Animator>();
        kills.gameObject.AddComponent<TextBonusController>();
        var enemies = B.Make<ShowEnemyCount>("EnemiesLeft", hud);
        // The ShowEnemyCount is handed the same DeadCount used for the kill counter, so both read
        // one kill tally.
        enemies.DeadCount = kills;
        enemies.CountText = B.Label("Count", enemies);
        B.Make<GameTimer>("Timer", hud).gameObject.AddComponent<Text>();
        var title = B.Make<StartupTitle>("StartupTitle", hud);
        // The startup title gets its own Fading, separate from the one on the GameController.
        title.gameObject.AddComponent<Fading>();
        title.Text = B.Label("Text", title);
        B.Make<BoosterImage>("BoosterImage", hud).gameObject.AddComponent<Image>();
        B.Make<DamageBorder>("DamageBorder", hud).gameObject.AddComponent<Image>();
        return hud;
    }

    // A HUD item button with its recharge fill, and the greyed one shown while it is locked.
    static GameObject Special(string name, Hud hud, UnityEngine.Events.UnityAction action, out SpecialButton special, out GameObject disabled)
    {
        var button = B.Btn(name, hud, action);
        // The SpecialButton sits on the button's own object, and its Percent label is placed under
        // the button.
        special = button.gameObject.AddComponent<SpecialButton>();
        special.Percent = B.Label("Percent", button);
        // The locked object is a separate HUD child named after the button, such as GrenadeLocked,
        // not a child of the button.
        disabled = B.Go(name + "Locked", hud);
        return button.gameObject;
    }

    static Tutorials Tutorials()
    {
        var tutorials = B.Go("Tutorials").AddComponent<Tutorials>();
        // There are six more pages than MaxPage. For example, if MaxPage were 5 there would be 11
        // pages, and only the first 5 would get page numbers 1 to 5.
        tutorials.Pages = new MenuPage[tutorials.MaxPage + 6];
        for (int i = 0; i < tutorials.Pages.Length; i++)
        {
            var page = i == 2 ? MenuScene.Page<PickEnemyTutorialPage>(tutorials) : B.Make<MenuPage>("Tutorial" + (i + 1), tutorials);
            page.name = "Tutorial" + (i + 1);
            // Only pages below MaxPage show a TutorialPageNumber, and Number is 1-based.
            if (i < tutorials.MaxPage)
            {
                var number = B.Make<TutorialPageNumber>("PageNumber", page);
                number.Number = i + 1;
                number.gameObject.AddComponent<Text>();
            }
            if (i == 2)
            {
                // Passed by picking an enemy, which the page turns on.
                page.gameObject.AddComponent<WaitForInput>().SelectEnemy = true;
                page.gameObject.AddComponent<EnemyPickerEnable>().Enable = true;
                ((PickEnemyTutorialPage)page).CirclePrefab = Prefabs.Circle;
            }
            else
            {
                // Every page except the pick-enemy page advances through its Next button.
                B.Btn("Next", page, tutorials.Next);
            }
            // Only the page at index MaxPage + 3 shows the booster reward text.
            if (i == tutorials.MaxPage + 3)
            {
                B.Make<BoosterRewardText>("Reward", page).gameObject.AddComponent<Text>();
            }
            tutorials.Pages[i] = page;
        }
        return tutorials;
    }

    static PauseMenu Pause()
    {
        var pause = B.Go("PauseMenu").AddComponent<PauseMenu>();
        var page = B.Make<MenuPage>("PausePage", pause);
        // SharedPages sits on its own object, while its dialog, store and settings pages are
        // parented under the pause menu.
        var shared = B.Go("SharedPages").AddComponent<SharedPages>();
        shared.Dialog = pause.DefaultDialog = MenuScene.Dialog<Dialog>("Dialog", pause);
        // The store gets its own toast and a quit dialog with a single Ok button that cancels.
        shared.BuyPage = MenuScene.Store(pause, MenuScene.Toast(pause), MenuScene.Dialog<Dialog>("QuitDialog", pause, "Ok"));
        // This must follow the Store call, because it reads the QuitDialog that the store was just
        // given.
        shared.QuitDialog = shared.BuyPage.QuitDialog;
        shared.SettingPage = MenuScene.Settings(pause);
        B.Btn("Resume", page, pause.Resume);
        // The lambda reads shared.SettingPage when clicked, not when the button is built.
        B.Btn("Settings", page, () => pause.ShowPage(shared.SettingPage));
        B.Btn("QuitLevel", page, pause.Quit);
        pause.StartPage = page;
        var energy = MenuScene.Page<BuyEnergyPage>(pause);
        // MenuScene.Energy adds the energy label, slider, price and Buy button; Back is added here
        // because Energy leaves it out.
        MenuScene.Energy(energy);
        B.Btn("Back", energy, energy.Back);
        var change = MenuScene.Page<ChangeCharacterPage>(pause);
        change.ItemPrefab = Prefabs.CharacterItem;
        change.EnergyPage = energy;
        change.Content = B.Go("Characters", change).transform;
        // The assignment inside the argument stores the Buy button in change.BuyButton, and
        // BuyText becomes the caption label under that button.
        change.BuyText = B.Label("Caption", change.BuyButton = B.Btn("Buy", change, change.Buy));
        B.Btn("Back", change, change.Back);
        pause.ChangeCharacterPage = change;
        return pause;
    }

    static LevelScoreboard Board(PauseMenu pause, Hud hud)
    {
        var go = B.Go("LevelScoreboard");
        go.AddComponent<CheckUnlockedFeatures>();
        go.AddComponent<AudioSource>();
        go.AddComponent<NativeShare>();
        var board = go.AddComponent<LevelScoreboard>();
        // The board holds the pause menu and HUD objects, not their components.
        board.PauseMenu = pause.gameObject;
        board.Hud = hud.gameObject;
        // EndBoard is the object that Display.Front tests with activeInHierarchy, so showing it
        // puts the board ahead of every other element.
        board.Board = B.Go("EndBoard", board);
        board.TitleText = B.Label("Title", board.Board.transform);
        board.Result = B.Go("Result", board.Board.transform);
        // Kills, Score, Xp and XpLevel each pair a root under Result with a label inside it.
        board.KillCountRoot = B.Go("Kills", board.Result.transform);
        board.KillCountText = B.Label("Count", board.KillCountRoot.transform);
        board.ScoreRoot = B.Go("Score", board.Result.transform);
        board.ScoreText = B.Label("Count", board.ScoreRoot.transform);
        board.ScoreText.gameObject.AddComponent<Animator>();
        board.ScoreText.gameObject.AddComponent<TextBonusController>();
        board.SmallRewardText = B.Label("Bonus", board.ScoreRoot.transform);
        board.XpRoot = B.Go("Xp", board.Result.transform);
        board.XpText = B.Label("Count", board.XpRoot.transform);
        board.XpLevelRoot = B.Go("XpLevel", board.Result.transform);
        board.XpLevelText = B.Label("Level", board.XpLevelRoot.transform);
        board.Unlock = B.Go("Unlock", board.Board.transform);
        board.UnlockText = B.Label("Text", board.Unlock.transform);
        board.Buttons = B.Go("Buttons", board.Board.transform);
        B.Btn("Exit", board.Buttons.transform, board.Exit);
        B.Btn("Share", board.Buttons.transform, board.Share);
        // Only the EndBoard's Fading is listed; the other roots have none.
        board.Fadings = new[] { board.Board.AddComponent<Fading>() };
        return board;
    }
}
