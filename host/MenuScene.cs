/*
 * Builds the main menu: a MainMenuManager with every page and dialog as its children, the
 * isometric camera, lighting, the menu character, Sakoo with three slots, and the credit bar. The
 * dialogs are made first and all pages are created empty before any is filled, because later
 * sections link pages to each other, such as the characters page to the equipment and upgrade
 * pages. Each page is then filled in its own section. Back buttons and Credits flags come last,
 * followed by the Display.Front delegate. The public helpers Page, Dialog, Toast, Row, Energy,
 * Store and Settings are also called by the level scene's pause menu, so both scenes build the
 * same store, settings and energy layouts.
 */
using DynamicShadowProjector;
using Skill.Ads;
using Skill.Framework;
using Skill.Framework.ModernUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: MainMenuManager with every page and dialog as its children, the credit bar, the
/// menu's 3D set (camera, lighting, character, carousel) and the shared pages.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        B.BeginScene();
        var menu = B.Go("MainMenu").AddComponent<MainMenuManager>();
        var cam = B.Go("MainCamera");
        cam.AddComponent<Camera>();
        // This isometric camera is shared by the start page and the character page.
        var iso = cam.AddComponent<IsometricCamera>();
        cam.AddComponent<IsometricCameraMotion>();
        var lighting = B.Go("MainMenuLighting").AddComponent<MainMenuLighting>();
        lighting.gameObject.AddComponent<Fading>();
        lighting.SpotProjector = B.Make<Projector>("SpotProjector", lighting);
        lighting.SpotProjector.material = new Material((Shader)null);
        var character = B.Go("MenuCharacter").AddComponent<MenuCharacter>();
        character.Enemy = B.Make<MenuEnemyAnimatorManager>("Enemy", character);
        character.Enemy.gameObject.AddComponent<Animator>();
        character.PlayerShadow = B.Make<DrawTargetObject>("Shadow", character);
        var sakoo = B.Go("Sakoo").AddComponent<Sakoo>();
        // Sakoo always has three slot children, and it is also the parent of the characters page's
        // shadow further down.
        sakoo.Slots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            sakoo.Slots[i] = B.Go("Slot" + i, sakoo).transform;
        }
        B.Go("GameInput").AddComponent<GameInput>();
        var click = AudioClip.Create("Click", 0, 1, 44100, false);
        // The same clip object fills all four Clips entries.
        B.Go("ButtonSoundManager").AddComponent<ButtonSoundManager>().Clips = new[] { click, click, click, click };
        // SharedPages is filled only after the store and settings exist, further down.
        var shared = B.Go("SharedPages").AddComponent<SharedPages>();
        // This one toast is shared by the comment dialog, the scoreboard, the free credits page
        // and the store.
        var toast = Toast(menu);

        // Leaving out close gives Yes/No buttons, "Ok" gives a single cancelling Ok button, and
        // null gives no buttons so the caller adds its own, as the comment, invite, check-server
        // and name dialogs do.
        var dialog = Dialog<Dialog>("Dialog", menu);
        var help = Dialog<Dialog>("HelpDialog", menu, "Ok");
        var signIn = Dialog<Dialog>("SignInDialog", menu);
        var seeScoreboard = Dialog<Dialog>("SeeScoreboardDialog", menu);
        var noEnergy = Dialog<Dialog>("NoEnergyDialog", menu, "Ok");
        var waitSignIn = Dialog<WaitSignInDialog>("WaitSignInDialog", menu, null);
        var comment = Dialog<CommentDialog>("CommentDialog", menu, null);
        comment.Info = toast;
        // BackText is the caption label of the Later button, which calls Reject.
        comment.BackText = B.Label("Caption", B.Btn("Later", comment, comment.Reject));
        B.Btn("Rate", comment, comment.Submit);
        B.Btn("Feedback", comment, comment.Feedback);
        var invite = Dialog<InviteDialog>("InviteDialog", menu, null);
        invite.TextKey = "InviteText";
        invite.UrlKey = "InviteUrl";
        invite.SubjectKey = "InviteSubject";
        invite.BackText = B.Label("Caption", B.Btn("Later", invite, invite.Reject));
        B.Btn("Share", invite, invite.ShareGame);
        B.Btn("Invite", invite, invite.Invite);
        B.Btn("Feedback", invite, invite.Feedback);
        var checkServer = Dialog<CheckServerDialog>("CheckServerDialog", menu, null);
        // InternetTime is added on the check-server dialog's own object.
        checkServer.gameObject.AddComponent<InternetTime>();
        // Retry and Close go under a Buttons object that the dialog keeps as a field.
        checkServer.Buttons = B.Go("Buttons", checkServer);
        B.Btn("Retry", checkServer.Buttons.transform, checkServer.Check);
        B.Btn("Close", checkServer.Buttons.transform, checkServer.Cancel);
        var getName = Dialog<GetNameDialog>("GetNameDialog", menu, null);
        getName.Input = B.Make<InputField>("Name", getName);
        // The listener ignores the edited text and just calls EndEdit, which can read
        // getName.Input itself.
        getName.Input.onEndEdit.AddListener(text => getName.EndEdit());
        B.Btn("Ok", getName, getName.Ok);
        B.Btn("Cancel", getName, getName.Cancel);

        // Every page is created here, before any wiring, so the sections below can refer to pages
        // that are filled later.
        var start = Page<StartPage>(menu);
        var areas = Page<AreaSelectPage>(menu);
        var stages = Page<StageSelectPage>(menu);
        var characters = Page<SelectCharacterPage>(menu);
        var upgrade = Page<WeaponUpgradePge>(menu);
        var energy = Page<BuyEnergyPage>(menu);
        var equipment = Page<SelectEquipmentPage>(menu);
        var startGame = Page<StartGamePage>(menu);
        var missions = Page<MissionsPage>(menu);
        var scoreboard = Page<GameScoreboardPage>(menu);
        var products = Page<ProductsPage>(menu);
        var inbox = Page<NotificationListPage>(menu);
        var ad = Page<AdvertisementPage>(menu);
        // The quit dialog given to the store has a single Ok button. shared.QuitDialog is then
        // read back from the store, so it is the same dialog.
        shared.BuyPage = Store(menu, toast, Dialog<Dialog>("QuitDialog", menu, "Ok"));
        shared.SettingPage = Settings(menu);
        shared.QuitDialog = shared.BuyPage.QuitDialog;
        shared.Dialog = dialog;

        menu.StartPage = start;
        // areas doubles as the manager's second page.
        menu.SecondPage = areas;
        menu.DefaultDialog = dialog;
        menu.CommentDialog = comment;
        menu.InviteDialog = invite;
        menu.CheckServer = checkServer;
        menu.FadingImage = B.Make<FadingImage>("Fade", menu);
        menu.FadingImage.Image = menu.FadingImage.gameObject.AddComponent<Image>();
        var bar = B.Go("Credits", menu);
        // The Credits bar object appears in Display.Front only while no dialog is open.
        menu.Credits = bar;
        B.Make<CreditText>("Credits", bar.transform).gameObject.AddComponent<Text>();
        B.Make<ClockTimeLeft>("NextEnergy", bar.transform).gameObject.AddComponent<Text>();
        var xp = B.Make<XPLevel>("XpLevel", bar.transform);
        xp.Text = B.Label("Level", xp);
        // These lambdas read shared.BuyPage and checkServer when clicked, and both already exist
        // by then.
        B.Btn("BuyCredits", bar.transform, () => menu.ShowPage(shared.BuyPage));
        B.Btn("SyncClock", bar.transform, () => menu.ShowDialog(checkServer));
        var helpButton = B.Make<HelpButton>("Help", bar.transform);
        helpButton.Menu = menu;
        helpButton.HelpDialog = help;
        B.On(helpButton.gameObject.AddComponent<Button>(), helpButton.ShowDialog);
        var saveNote = B.Go("SaveNote", menu).AddComponent<SaveNote>();
        // The SavedToCloud content starts hidden, and Display.Front always lists its transform.
        saveNote.Content = B.Hidden("SavedToCloud", saveNote);

        B.Make<EnImage>("Logo", start);
        start.StartText = B.Label("Caption", B.Btn("Start", start, start.NextPage));
        start.Camera = iso;
        start.CharacterPosition = B.Go("CharacterPosition", character).transform;
        start.CharacterController = character;
        start.SignIn = B.BtnGo("SignIn", start, start.Authenticate, () => menu.ShowDialog(waitSignIn));
        start.LoadingPanel = B.Hidden("LoadingPanel", start);
        start.GoogleSaveNote = B.Hidden("GoogleSaveNote", start);
        B.Btn("CloseNote", start.GoogleSaveNote.transform, start.CloseGoogleNote);
        start.SignInDialog = signIn;
        start.ScoreboardPage = scoreboard;
        start.AreaSelectPage = areas;
        start.Notification = B.Make<NotificationButton>("Inbox", start);
        start.Notification.gameObject.AddComponent<Button>();
        start.Notification.Page = inbox;
        B.Btn("Scoreboard", start, start.ShowScoreboard);
        B.Btn("Challenges", start, () => menu.ShowPage(missions));
        B.Btn("Settings", start, () => menu.ShowPage(shared.SettingPage));
        B.Btn("MoreGames", start, () => menu.ShowPage(products));
        // The FeaturedGame button also carries a DisableAdIfBuy component.
        B.Btn("FeaturedGame", start, () => menu.ShowPage(ad)).gameObject.AddComponent<DisableAdIfBuy>();
        var sharing = B.Make<Sharing>("ShareGame", start);
        sharing.TextKey = "ShareText";
        sharing.UrlKey = "ShareUrl";
        sharing.SubjectKey = "ShareSubject";
        B.On(sharing.gameObject.AddComponent<Button>(), sharing.ShareGame);
        B.Btn("RateUs", start, menu.RateUs);
        B.Btn("ContactUs", start, menu.ContactUs);
        B.Btn("Quit", start, menu.QuitGame);

        B.Btn("PreviousArea", areas, areas.Previous);
        B.Btn("NextArea", areas, areas.Next);
        var slots = B.Go("Slots", areas);
        // Exactly three slot transforms are placed under a Slots object on the area page.
        areas.Slots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            areas.Slots[i] = B.Go("Slot" + i, slots.transform).transform;
        }
        areas.SelectPrefab = Prefabs.AreaButton;
        areas.BuyInfo = B.Go("BuyInfo", areas);
        areas.Price = B.Label("Price", areas.BuyInfo.transform);
        areas.BuyInfo2 = B.Go("UnlockInfo", areas);
        areas.Xp = B.Label("UnlockLevel", areas.BuyInfo2.transform);
        areas.BuyObject = B.BtnGo("Buy", areas, areas.Buy);
        // Next moves from area selection to stage selection.
        areas.NextButton = B.Btn("Next", areas, () => menu.ShowPage(stages));

        stages.Info = B.Label("Info", stages);
        // The stage list's Content is a child of the ScrollRect named Stages.
        stages.Content = B.Go("Content", B.Make<ScrollRect>("Stages", stages)).transform;
        stages.ItemPrefab = Prefabs.StageItem;
        stages.CommentDialog = comment;
        stages.InviteDialog = invite;
        stages.SeeScoreboardDialog = seeScoreboard;
        stages.ScoreboardPage = scoreboard;
        // Next continues to the character page, whose own Next goes to equipment through NextPage.
        stages.NextButton = B.Btn("Next", stages, () => menu.ShowPage(characters));

        characters.CharacterName = B.Label("Name", characters);
        characters.WeaponText = B.Label("Weapon", characters);
        characters.PreCharButton = B.Btn("PreviousCharacter", characters, characters.Previous);
        characters.NextCharButton = B.Btn("NextCharacter", characters, characters.Next);
        characters.BuyInfo = B.Go("BuyInfo", characters);
        characters.Price = B.Label("Price", characters.BuyInfo.transform);
        characters.BuyText = B.Label("Caption", B.Btn("Buy", characters, characters.Buy));
        // The energy bar comes from Prefabs.Bar and is parented under the character page.
        characters.EnergyBar = Prefabs.Bar("Energy", characters);
        characters.BuyEnergyButton = B.Btn("BuyEnergy", characters, characters.ShowBuyEnergy);
        characters.NextButton = B.Btn("Next", characters, characters.ShowNextPage);
        characters.NextPage = equipment;
        characters.UpgradePage = upgrade;
        characters.Camera = iso;
        characters.Sakoo = sakoo;
        characters.NoEnergyDialog = noEnergy;
        characters.BuyEnergy = energy;
        characters.Tutorial = B.Hidden("SwipeHint", characters);
        characters.Shadow = B.Make<DrawTargetObject>("Shadow", sakoo);
        // The no-energy dialog gets an extra BuyEnergy button that is passed both noEnergy.Cancel
        // and characters.ShowBuyEnergy.
        B.Btn("BuyEnergy", noEnergy, noEnergy.Cancel, characters.ShowBuyEnergy);

        // Each Row uses its key as TitleKey and the key plus "Desc" as DescKey, so "WPPower" gives
        // "WPPowerDesc". Every row confirms through the shared Yes/No dialog.
        upgrade.WPPower = Row("Power", upgrade, "WPPower", dialog);
        upgrade.WpRateOfFire = Row("RateOfFire", upgrade, "WpRateOfFire", dialog);
        upgrade.WpCLipSize = Row("ClipSize", upgrade, "WpCLipSize", dialog);
        upgrade.Energy = Row("MaxEnergy", upgrade, "UpEnergy", dialog);

        Energy(energy);

        var tabs = new UpgradeTab[5];
        var names = new[] { "Armor", "Grenade", "Mortar", "ChangeCharacter", "Boosters" };
        for (int i = 0; i < tabs.Length; i++)
        {
            // The loop variable is copied so each lambda captures its own value. Capturing i
            // directly would give every tab button the same final value, 5.
            int index = i;
            var button = B.Btn(names[i] + "Tab", equipment, () => equipment.ShowTab(index));
            // The tab types must follow the order of names. The cast to UpgradeTab gives the
            // nested conditionals a common type.
            tabs[i] = i == 0 ? B.Make<ArmorUpgradeTab>(names[i], equipment) : i == 1 ? B.Make<GrenadeUpgradeTab>(names[i], equipment)
                : i == 2 ? B.Make<MortarUpgradeTab>(names[i], equipment) : i == 3 ? (UpgradeTab)B.Make<ChangeCharacterUpgradeTab>(names[i], equipment)
                : B.Make<BoosterUpgradeTab>(names[i], equipment);
            tabs[i].Page = equipment;
            tabs[i].Button = button;
        }
        // These casts depend on the fixed index order used above: 0 armor, 1 grenade, 2 mortar, 3
        // change character, 4 boosters.
        var armor = (ArmorUpgradeTab)tabs[0];
        // Block returns the lock panel and fills the tab's price and unlock-level labels through
        // its out parameters.
        armor.BlockUpgrades = Block(armor, armor.Buy, out armor.PriceText, out armor.UnlockXpText);
        armor.Reload = Row("Reload", armor, "ArmorReload", dialog);
        armor.Power = Row("Power", armor, "ArmorPower", dialog);
        armor.Score = Row("Score", armor, "ArmorScore", dialog);
        var grenade = (GrenadeUpgradeTab)tabs[1];
        grenade.BlockUpgrades = Block(grenade, grenade.Buy, out grenade.PriceText, out grenade.UnlockXpText);
        grenade.Recharge = Row("Recharge", grenade, "GrenadeRecharge", dialog);
        grenade.Damage = Row("Damage", grenade, "GrenadeDamage", dialog);
        var mortar = (MortarUpgradeTab)tabs[2];
        mortar.BlockUpgrades = Block(mortar, mortar.Buy, out mortar.PriceText, out mortar.UnlockXpText);
        mortar.Recharge = Row("Recharge", mortar, "MortarRecharge", dialog);
        mortar.Damage = Row("Damage", mortar, "MortarDamage", dialog);
        mortar.Count = Row("Count", mortar, "MortarCount", dialog);
        var change = (ChangeCharacterUpgradeTab)tabs[3];
        Text unused;
        change.BlockUpgrades = Block(change, change.Buy, out change.PriceText, out unused);
        change.Recharge = Row("Recharge", change, "ChangeCharRecharge", dialog);
        var boosters = (BoosterUpgradeTab)tabs[4];
        // The boosters tab has no lock panel or rows; it lists item prefabs under an Items root.
        boosters.ItemPrefab = Prefabs.BoosterItem;
        boosters.ItemRoot = B.Go("Items", boosters).transform;
        equipment.Tabs = tabs;
        equipment.ItemDesc = B.Label("Description", equipment);
        equipment.StartGameButton = B.BtnGo("StartGame", equipment, menu.StartLevel);
        equipment.NextButton = B.BtnGo("Next", equipment, () => menu.ShowPage(startGame));

        // The three arrays are sized 4 to match the four utility buttons below and are filled by
        // the same index.
        startGame.ActivatesImage = new Image[4];
        startGame.ActivatesText = new Text[4];
        startGame.PriceText = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // The index is copied for the same closure reason as the tab buttons, so Utility3
            // toggles index 2.
            int index = i;
            var button = B.Btn("Utility" + (i + 1), startGame, () => startGame.ToggleActive(index));
            startGame.ActivatesImage[i] = button.gameObject.AddComponent<Image>();
            startGame.ActivatesText[i] = B.Label("State", button);
            startGame.PriceText[i] = B.Label("Price", button);
        }
        B.Btn("Start", startGame, startGame.StartLevel);

        B.Btn("Buy", missions, missions.Buy);

        // The GameScoreboard on the page's object and the page itself both get the shared toast.
        scoreboard.gameObject.AddComponent<GameScoreboard>().Info = toast;
        scoreboard.ItemPrefab = Prefabs.ScoreItem;
        scoreboard.ItemList = B.Go("List", scoreboard).transform;
        scoreboard.MyScore = B.Make<ScoreItem>("MyScore", scoreboard);
        scoreboard.Info = toast;
        scoreboard.Buttons = new[] { B.Btn("Refresh", scoreboard, scoreboard.Refresh), B.Btn("EnterName", scoreboard, () => menu.ShowDialog(getName)) };
        // This links the name dialog back to the scoreboard that the EnterName button opens it
        // from.
        getName.ScoreboardPage = scoreboard;

        products.AdManagerPrefab = Prefabs.AdManager;
        products.Market = B.Btn("Market", products, products.ViewGameInMarket);
        products.Video = B.Btn("Video", products, products.ViewVideo);
        B.Btn("Next", products, products.Next);

        inbox.ListView = B.Make<RectTransform>("List", inbox);
        // The scroll view sits under the List rect and builds items from the NotificationItem
        // template.
        inbox.ScrollView = B.Make<DynamicScrollView>("Scroll", inbox.ListView);
        inbox.ScrollView.ItemTemplate = Prefabs.NotificationItem;
        var view = B.Make<NotificationItemView>("Item", inbox);
        inbox.ItemView = B.Add<RectTransform>(view.gameObject);
        view.LinkButton = B.Btn("OpenLink", view);

        B.Btn("Open", ad, ad.OpenPage);

        // Every page except the start page gets a Back button wired to its own Back method.
        foreach (var page in new MenuPage[] { areas, stages, characters, upgrade, energy, equipment, startGame, missions, scoreboard, products, inbox, ad })
        {
            B.Btn("Back", page, page.Back);
        }
        // Credits is set on the start page and the purchase flow up to missions; scoreboard,
        // products, inbox and ad are left at their default.
        foreach (var page in new MenuPage[] { start, areas, stages, characters, upgrade, energy, equipment, startGame, missions })
        {
            page.Credits = true;
        }
        B.EndScene();
        // The array always has four entries: the top dialog, or the top page if no dialog is open;
        // the credit bar, or null while a dialog is open; the toast; and the save-note content.
        Display.Front = () => new Component[] { menu.TopDialog != null ? (Component)menu.TopDialog : menu.TopPage, menu.TopDialog == null ? bar.transform : null, toast, saveNote.Content.transform };
    }

    public static T Page<T>(Component menu) where T : MenuPage
    {
        // The object is named after its type, so a StartPage is called "StartPage"; callers that
        // need another name rename it afterwards.
        return B.Make<T>(typeof(T).Name, menu);
    }

    /// <summary> A dialog with its title, text and buttons (Yes/No by default, or one named button). </summary>
    public static T Dialog<T>(string name, Component menu, string close = "") where T : Dialog
    {
        var dialog = B.Make<T>(name, menu);
        dialog.Title = B.Label("Title", dialog);
        dialog.Description = B.Label("Description", dialog);
        // The check compares string values, so only an empty string gives the Yes/No pair, with
        // Yes calling Accept and No calling Cancel.
        if (close == string.Empty)
        {
            B.Btn("Yes", dialog, dialog.Accept);
            B.Btn("No", dialog, dialog.Cancel);
        }
        else if (close != null)
        {
            // Any other non-null name makes one button with that name which cancels the dialog.
            B.Btn(close, dialog, dialog.Cancel);
        }
        return dialog;
    }

    public static InfoDialog Toast(Component parent)
    {
        var toast = B.Make<InfoDialog>("Info", parent);
        // A duration of 2, and the toast starts inactive until something shows it.
        toast.Duration = 2;
        toast.Text = toast.gameObject.AddComponent<Text>();
        toast.gameObject.SetActive(false);
        return toast;
    }

    /// <summary> An upgrade row: title, price, level bar and its buy button. </summary>
    public static LevelUpgrade Row(string name, Component parent, string key, Dialog confirm)
    {
        var row = B.Make<LevelUpgrade>(name, parent);
        row.TitleKey = key;
        // DescKey is derived from the key, for example "ArmorPower" gives "ArmorPowerDesc".
        row.DescKey = key + "Desc";
        row.ConfirmDialog = confirm;
        row.Title = B.Label("Title", row);
        row.PriceInfo = B.Go("PriceInfo", row);
        row.Price = B.Label("Price", row.PriceInfo.transform);
        // The button name carries the row name, such as "BuyPower", so rows under one parent do
        // not share a name.
        row.BuyButton = B.Btn("Buy" + name, row, row.Buy);
        return row;
    }

    // The panel over a locked item's rows: its price, unlock level and buy button.
    static GameObject Block(UpgradeTab tab, UnityEngine.Events.UnityAction buy, out Text price, out Text unlock)
    {
        var block = B.Go("BlockUpgrades", tab);
        price = B.Label("Price", block.transform);
        unlock = B.Label("UnlockLevel", block.transform);
        // Named after the tab, such as "BuyArmor", and it calls the tab's Buy action passed in by
        // the caller.
        B.Btn("Buy" + tab.name, block.transform, buy);
        return block;
    }

    public static void Energy(BuyEnergyPage page)
    {
        page.Energy = B.Label("Energy", page);
        page.Slider = B.Make<Slider>("Slider", page);
        // wholeNumbers makes the slider snap to integer values.
        page.Slider.wholeNumbers = true;
        page.Price = B.Label("Price", page);
        page.BuyButton = B.Btn("Buy", page, page.Buy);
    }

    /// <summary> The credit store with its free-credits page. </summary>
    public static BuyCreditsPage Store(MenuManager menu, InfoDialog toast, Dialog quit)
    {
        var store = Page<BuyCreditsPage>(menu);
        // The store and its free-credits page are both children of the menu that is passed in,
        // whether that is the main menu or the pause menu.
        var free = Page<FreeCreditsPage>(menu);
        free.Info = toast;
        // The WatchVideo button also carries a DisableIfEn component.
        B.Btn("WatchVideo", free, free.StartTapsell).gameObject.AddComponent<DisableIfEn>();
        B.Btn("Magnet", free, free.StartMagnet);
        store.CreditsPackagePrefab = Prefabs.CreditsPackage;
        store.FreePage = free;
        store.QuitDialog = quit;
        store.SlotsPanel = B.Go("Packages", store).transform;
        // These three arrays are read in parallel by index and must stay the same length, 7. Index
        // 0 is all zeros.
        var prices = new[] { 0, 1000, 2000, 5000, 10000, 20000, 50000 };
        var credits = new[] { 0, 10000, 20000, 85000, 250000, 640000, 2000000 };
        var off = new[] { 0, 0, 0, 15, 25, 35, 50 };
        store.Packages = new BuyCreditsPage.CreditsPackageInfo[prices.Length];
        // MoneyImages has one fewer entry than Packages: package i > 0 takes image i - 1, and
        // package 0 has none.
        store.MoneyImages = new Sprite[prices.Length - 1];
        for (int i = 0; i < prices.Length; i++)
        {
            // PriceEn uses integer division by 1000, so a price of 5000 gives 5 and 50000 gives
            // 50; the name for index 3 is "Pack3".
            store.Packages[i] = new BuyCreditsPage.CreditsPackageInfo { Name = "Pack" + i, Price = prices[i], PriceEn = prices[i] / 1000, Credits = credits[i], Off = off[i] };
            if (i > 0)
            {
                store.MoneyImages[i - 1] = B.Sprite();
            }
        }
        // FreeCredits opens the free page through the same menu the store belongs to.
        B.Btn("FreeCredits", store, () => menu.ShowPage(free));
        B.Btn("Back", store, store.Back);
        B.Btn("Back", free, free.Back);
        return store;
    }

    public static SettingPage Settings(MenuManager menu)
    {
        var page = Page<SettingPage>(menu);
        page.Music = B.Make<Slider>("Music", page);
        // The slider named Voice is stored in the page's Dialog field.
        page.Dialog = B.Make<Slider>("Voice", page);
        page.FX = B.Make<Slider>("Effects", page);
        page.ScreenQuality = B.Make<Slider>("ScreenQuality", page);
        page.Vibration = B.Make<Toggle>("Vibration", page);
        page.Bloom = B.Make<Toggle>("Bloom", page);
        page.DynamicShadow = B.Make<Toggle>("DynamicShadow", page);
        page.GoogleAutoLogin = B.Make<Toggle>("GoogleSave", page);
        page.ManulaController = B.Make<Toggle>("ManualController", page);
        page.Quality = B.Make<FaModernOptionBox>("Quality", page);
        // Quality offers three options; the two buttons below step to a lower or higher one.
        page.Quality.Options = new[] { "Low", "Medium", "High" };
        page.Quality.Label = B.Label("Label", page.Quality);
        page.Quality.PreviousButton = B.Make<Button>("LowerQuality", page.Quality);
        page.Quality.NextButton = B.Make<Button>("HigherQuality", page.Quality);
        // Default calls the page's DefaultSettings, and Back leaves through its Back method.
        B.Btn("Default", page, page.DefaultSettings);
        B.Btn("Back", page, page.Back);
        return page;
    }
}
