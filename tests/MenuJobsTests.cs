/*
 * Drives the game's menus end to end through the host: each test launches the game, taps buttons
 * by the names the screen shows, and checks both the rendered screen text and the Database's
 * credits, purchases, selections and levels. The static helpers build shared starting states, such
 * as a player with stages done and extra credits, or the soldier's energy tied to a fresh save
 * time. They also walk the fixed page order: start, area, stage, character, equipment. Several
 * tests call EngineHost.Reset and then Launch to show that a change was saved. The credit sums
 * rest on a balance of 1,000 after launch, which the quit test bears out: 500 sold plus 1,000
 * gives the 1,500 read back.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu's jobs as the player does them: the game started with the host's scene builders, buttons
/// tapped by the names the screen shows, then the Database's state read.
/// </summary>
public class MenuJobsTests : HostTest
{
    static void AssertScreen(string start)
    {
        // Render returns the whole screen as text with the page tag first, so a prefix check pins
        // down both the page and its leading labels.
        Assert.StartsWith(start, Display.Render());
    }

    // A player who has finished the first stages of the first area, on the start page.
    static void LaunchPlayed(int stages, int extraCredits = 0)
    {
        Launch();
        // Area 1 is read back as AreaData so that its Stages can be marked done in order; a stage
        // count beyond its length would throw on the index.
        var area = (AreaData)Database.GetItem(1, ItemType.Area);
        for (int i = 0; i < stages; i++)
        {
            Database.AddCompletedStage(area.Stages[i]);
        }
        // Sell adds to Credits, so the default 0 leaves the launch balance as it is, and
        // LaunchPlayed(1, 9100) gives 1,000 + 9,100 = 10,100.
        Database.Sell(extraCredits);
    }

    // Start page → area → stage → character.
    static void ToCharacters()
    {
        Tap("Start");
        Tap("Next");
        Tap("Next");
        // Checking the page here makes a test fail at the walk itself if the page order changes,
        // not at a later assert.
        AssertScreen("[SelectCharacterPage]  \"Soldier\"");
    }

    // The soldier's energy, as a save made just now would hold it: the next refill is a whole interval
    // away, whatever the wall clock's minute.
    static void SoldierEnergy(int energy)
    {
        var soldier = Database.GetCharacter(1001);
        soldier.Energy = energy;
        Database.SetCharacter(soldier);
        // The save time and the clock's start are both set to the same moment, so the time since
        // the save starts at zero.
        Database.SaveTime = DateTime.Now;
        GameClock.Instance.SetGameStartDateTime(DateTime.Now);
    }

    static void ToEquipment()
    {
        ToCharacters();
        Tap("Next");
        AssertScreen("[SelectEquipmentPage]");
    }

    [Fact]
    public void SettingsChangedOnTheSettingsPageAreReadBackAfterARestart()
    {
        Launch();
        Tap("Settings");
        Tap("Music-");
        Tap("Vibration");
        Tap("HigherQuality");
        Tap("Back");

        EngineHost.Reset();
        Launch();
        Tap("Settings");
        // Music- takes the default 0.8 down to 0.7, Vibration turns on to off, and HigherQuality
        // moves the label from Medium to High.
        AssertScreen("[SettingPage]  \"High\"\n   >  Music[0.7]+-  Voice[1]+-  Effects[0.7]+-  ScreenQuality[1]+-  Vibration[off]");

        // Default puts back every listed value, the quality label included.
        Tap("Default");
        AssertScreen("[SettingPage]  \"Medium\"\n   >  Music[0.8]+-  Voice[1]+-  Effects[0.7]+-  ScreenQuality[1]+-  Vibration[on]");
    }

    [Fact]
    public void BuyingACharacterTakesItsPriceAndOpensItsNextButton()
    {
        LaunchPlayed(1);
        ToCharacters();
        Tap("NextCharacter");
        AssertScreen("[SelectCharacterPage]  \"Heavy Gunner\"  \"Machine Gun\"  \"8,000\"  \"Buy\"");
        // Until the character is bought, its page offers Buy and no Next.
        Assert.DoesNotContain(" Next ", Display.Render());

        // 1,000 credits don't cover 8,000: the credit store opens.
        Tap("Buy");
        AssertScreen("[BuyCreditsPage]");
        Tap("Back");
        // 1,000 + 9,000 = 10,000, less the 8,000 price, leaves the 2,000 checked below.
        Database.Sell(9000);
        Tap("Buy");
        Tap("Yes");
        Assert.Equal(2000, Database.Credits);
        Assert.True(Database.IsBougthById(1002));
        Tap("Next");
        AssertScreen("[SelectEquipmentPage]");
        // Next after the purchase selects the bought character.
        Assert.Equal(1002, Database.GetSelectedItemId(ItemType.Character));

        // The purchase was saved.
        EngineHost.Reset();
        Launch();
        Assert.Equal(2000, Database.Credits);
        Assert.True(Database.IsBougthById(1002));
    }

    [Fact]
    public void AnUpgradeRowCostsItsPriceAndTheLevelUsesTheNewLevel()
    {
        LaunchPlayed(1);
        ToCharacters();
        Tap("Buy");
        // On the character page Buy opens the soldier's upgrade rows, each priced 100 at level 0.
        AssertScreen("[WeaponUpgradePge]  \"Weapon Power\"  \"100\"  \"Rate of Fire\"  \"100\"  \"Clip Size\"  \"100\"  \"Max Energy\"  \"100\"");
        Tap("BuyClipSize");
        Tap("Yes");
        Tap("BuyMaxEnergy");
        Tap("Yes");
        AssertScreen("[WeaponUpgradePge]  \"Weapon Power\"  \"100\"  \"Rate of Fire\"  \"100\"  \"Clip Size\"  \"400\"  \"Max Energy\"  \"400\"");
        // Two rows at 100 each give 1,000 − 200 = 800, and each bought row's price rises to 400.
        Assert.Equal(800, Database.Credits);

        Tap("Back");
        // One Max Energy level lifts the soldier's MaxEnergy to 6.
        Assert.Equal(6, ((CharacterData)Database.GetItem(1001, ItemType.Character)).MaxEnergy);
        Tap("Next");
        Tap("StartGame", 4);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        var player = Assert.Single(UnityEngine.Object.FindObjectsOfType<PlayerController>());
        // The clip level bought on the menu reaches the level's player as a clip of 40.
        Assert.Equal(40, player.Weapon.SelectedProjectile.ClipSize);
    }

    [Fact]
    public void TooLittleEnergyForTheStageIsBoughtOnTheEnergyPage()
    {
        LaunchPlayed(1);
        SoldierEnergy(1);
        ToCharacters();

        // The stage needs 2: the no-energy dialog offers the energy page.
        Tap("Next");
        // Energy 1 against the stage's 2 stops the walk before the equipment page.
        AssertScreen("[NoEnergyDialog]");
        Tap("BuyEnergy");
        AssertScreen("[BuyEnergyPage]");
        // Energy already owned is not for sale.
        Tap("Slider-");
        // With the slider at the energy already owned, no Buy button is shown.
        Assert.DoesNotContain("Buy ", Display.Render());
        Tap("Slider+");
        Tap("Buy");
        Tap("Yes");
        // One energy costs 300: 1,000 − 300 = 700, and energy goes from 1 to 2.
        Assert.Equal(700, Database.Credits);
        Assert.Equal(2, Database.GetCharacter(1001).Energy);

        AssertScreen("[SelectCharacterPage]");
        Tap("Next");
        AssertScreen("[SelectEquipmentPage]");
    }

    [Fact]
    public void BuyingTheGrenadeTabUnlocksItsUpgradeRows()
    {
        LaunchPlayed(1, 9100);
        ToEquipment();
        Tap("GrenadeTab");
        Assert.DoesNotContain("BuyRecharge", Display.Render());
        Tap("BuyGrenade");
        Tap("Yes");
        // 10,100 less the grenade's 10,000 leaves 100, which the recharge row then takes.
        Assert.Equal(100, Database.Credits);
        Assert.True(Database.GetGrenadeState().Bought);

        Tap("BuyRecharge");
        Tap("Yes");
        Assert.Equal(0, Database.Credits);
        Tap("Back");
        // The level is read after Back has left the equipment page.
        Assert.Equal(1, Database.GetGrenadeState().RechargeLevel);
    }

    [Fact]
    public void ABoughtBoosterIsEquippedAndAnOwnedOneCanBeEquippedAgain()
    {
        LaunchPlayed(1, 2000);
        ToEquipment();
        Tap("BoostersTab");
        // Boosters not owned can't be equipped.
        Assert.DoesNotContain("  Equip", Display.Render());

        Tap("Buy#1");
        Tap("Yes");
        // 1,000 + 2,000 = 3,000: booster 2001 costs 1,000 and 2002 the other 2,000, and each buy
        // also equips the booster.
        Assert.Equal(2000, Database.Credits);
        Assert.Equal(2001, Database.GetSelectedItemId(ItemType.Booster));
        Tap("Buy#2");
        Tap("Yes");
        Assert.Equal(0, Database.Credits);
        Assert.Equal(2002, Database.GetSelectedItemId(ItemType.Booster));

        Tap("Equip");
        Assert.Equal(2001, Database.GetSelectedItemId(ItemType.Booster));
        // Equip moves the selection back to 2001 while 2002 stays owned.
        Assert.True(Database.IsBougthById(2002));
    }

    // Every stage before the arena done; the arena's first-visit invite is put off; on to its last page.
    static void ToArenaStartPage(int extraCredits)
    {
        // With eleven stages done the arena opens; Later puts off its invite.
        LaunchPlayed(11, extraCredits);
        Tap("Start");
        Tap("Next", 1);
        Tap("Later");
        Tap("Next");
        Tap("Next");
        Tap("Next");
    }

    [Fact]
    public void APreStageUtilityIsChargedWhenOnAndRefundedWhenOff()
    {
        ToArenaStartPage(14000);
        // The four utilities' prices, in the order of Utility1 to Utility4.
        AssertScreen("[StartGamePage]  \"Enable\"  \"82500\"  \"Enable\"  \"5000\"  \"Enable\"  \"10000\"  \"Enable\"  \"150000\"");

        // 150,000 is more than the 15,000 balance, so the credit store opens and nothing is
        // charged.
        Tap("Utility4");
        AssertScreen("[BuyCreditsPage]");
        Tap("Back");
        Tap("Utility2");
        Tap("Utility3");
        // 15,000 − 5,000 − 10,000 = 0; tapping Utility2 again turns it off and refunds its 5,000.
        Assert.Equal(0, Database.Credits);
        Tap("Utility2");
        Assert.Equal(5000, Database.Credits);

        Tap("Start", 2);
        // Only utility 3 is still on when the stage starts.
        Assert.Equal(new[] { false, false, true, false }, Database.GetUtilities());
    }

    [Fact]
    public void AUtilityIsPaidOnceThoughItsPageIsShownAgain()
    {
        ToArenaStartPage(19000);
        Tap("Utility3");
        Assert.Equal(10000, Database.Credits);
        Tap("Back");
        // Back and then Next draw the page again with Utility3 shown as Disable, and the balance
        // is not charged a second time.
        Assert.Contains("\"Enable\"  \"5000\"  \"Disable\"  \"10000\"", Tap("Next"));
        Assert.Equal(10000, Database.Credits);
    }

    [Fact]
    public void ARestartWithinAnEnergyIntervalRefillsNoEnergy()
    {
        Launch();
        SoldierEnergy(1);
        // Quit, start again within minutes, quit again: each quit saves the time.
        for (int i = 0; i < 2; i++)
        {
            Tap("Quit");
            Tap("Later", 3);
            EngineHost.Reset();
            Launch();
        }
        // After two quick restarts energy is still 1: no refill interval passed between the saved
        // times.
        Assert.Equal(1, Database.GetCharacter(1001).Energy);
    }

    [Fact]
    public void EnergyRefilledWhileTheUpgradePageIsOpenIsKept()
    {
        LaunchPlayed(1);
        SoldierEnergy(1);
        ToCharacters();
        Tap("Buy");
        // One energy interval passes with the page open.
        EngineHost.Run(300, 1);
        Tap("Back");
        // The refill that came while the page was open survives leaving it: energy reads 2, not
        // the 1 the page opened with.
        Assert.Equal(2, Database.GetCharacter(1001).Energy);
    }

    [Fact]
    public void BuyingAChallengeSkipsItForItsPrice()
    {
        Launch();
        Database.Sell(6000);
        Tap("Challenges");
        var missions = new[] { "Kill 3 enemies with grenades.", "Kill 4 enemies with your gun only", "Kill 5", "Kill 6" };
        foreach (var mission in missions)
        {
            AssertScreen("[MissionsPage]  \"" + mission);
            Tap("Buy");
            Tap("Yes");
        }
        // The four skips spend the whole 1,000 + 6,000 = 7,000.
        Assert.Equal(0, Database.Credits);

        // All skipped: they start over, and the first now costs more than the player has.
        AssertScreen("[MissionsPage]  \"" + missions[0]);
        Tap("Buy");
        AssertScreen("[BuyCreditsPage]");
    }

    [Fact]
    public void QuittingAfterTheRatingPromptSavesTheGameAndOpensNoMorePage()
    {
        Launch();
        Database.Sell(500);
        Tap("Quit");
        AssertScreen("[CommentDialog]");
        Tap("Later");
        // Once the quit has begun, no page opens.
        Tap("Settings");
        AssertScreen("[StartPage]");
        EngineHost.Run(3);
        // Three seconds of running let the quit go through.
        Assert.True(EngineHost.QuitRequested);

        EngineHost.Reset();
        Launch();
        // 1,000 + 500 = 1,500 read back shows that the quit saved the game.
        Assert.Equal(1500, Database.Credits);
    }

    // The rules those jobs rest on.

    [Fact]
    public void AConfirmedPurchaseTheCreditsNoLongerCoverBuysNothing()
    {
        LaunchPlayed(1, 7000);
        ToCharacters();
        Tap("NextCharacter", 1);
        Tap("Buy");
        AssertScreen("[Dialog]");
        // Credits fall while the dialog is open (the cloud profile may replace them).
        Database.Buy(Database.Credits - 100);
        Tap("Yes");
        Assert.Equal(100, Database.Credits);
        // The confirmation buys nothing: credits stay at 100 and 1002 stays unbought.
        Assert.False(Database.IsBougthById(1002));

        Tap("PreviousCharacter", 1);
        Tap("Buy");
        Tap("BuyPower");
        // 100 − 50 = 50, below the row's 100 price, so Yes buys nothing.
        Database.Buy(50);
        Tap("Yes");
        Assert.Equal(50, Database.Credits);
        Tap("Back");
        Assert.Equal(0, Database.GetCharacter(1001).WPPowerLevel);
    }

    [Fact]
    public void AFullyUpgradedRowCanNoLongerBeBought()
    {
        LaunchPlayed(1, 500);
        ToCharacters();
        Tap("Buy");
        for (int i = 0; i < 3; i++)
        {
            Tap("BuyPower");
            Tap("Yes");
        }
        // 1,500 is spent over three levels: 100 and 400 as the rows show, then 1,000.
        Assert.Equal(0, Database.Credits);
        // At level 3 the row's Buy button is gone.
        Assert.DoesNotContain("BuyPower", Display.Render());
        Tap("Back");
        Assert.Equal(3, Database.GetCharacter(1001).WPPowerLevel);
    }

    [Fact]
    public void EquipmentOpensFreeAtItsXpLevel()
    {
        LaunchPlayed(1);
        Database.AddXp(2500);
        ToEquipment();
        // Armour and grenade open at level 2, the mortar only at 3.
        Assert.Contains("BuyReload", Display.Render());
        Tap("GrenadeTab");
        Assert.Contains("BuyRecharge", Display.Render());
        Tap("MortarTab");
        Assert.Contains("BuyMortar", Display.Render());
        // Credits stay at 1,000: these rows open free, with no purchase.
        Assert.Equal(1000, Database.Credits);
    }
}
