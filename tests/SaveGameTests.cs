/*
 * Round-trips one save through player prefs in both XML and binary form. MakeSave fills a profile
 * with every kind of field: strings, numbers, arrays, nested characters, upgrade records and
 * fields left null. The theory writes that profile under the "Save" key and calls
 * EngineHost.Reset, as if the game had restarted. It then loads the key into a fresh SaveGame and
 * compares the result field by field.
 */
using Skill.Framework.IO;
using UnityEngine;
using Xunit;

public class SaveGameTests : EngineTest
{
    static SaveGame MakeSave()
    {
        var profile = SaveGame.Profile.CreateProfile();
        profile.Id = "player-1";
        profile.Version = 7;
        profile.Credits = 12500;
        profile.Xp = 3400;
        profile.Bought = new[] { 1, 4, 9 };
        // The zero in CompletedLevels and the false in Utilities check that both order and default
        // values survive.
        profile.CompletedLevels = new[] { 3, 0, 1 };
        profile.Utilities = new[] { true, false, true, true };
        profile.Characters = new[]
        {
            new SaveGame.Character { Id = 2, WPPowerLevel = 3, Energy = 5 },
            new SaveGame.Character { Id = 5, WPClipSizeLevel = 1 },
        };
        // Grenade and Armor are read into a local, changed, then assigned back, so the change
        // reaches the profile even if the property returns a copy.
        var grenade = profile.Grenade;
        grenade.Bought = true;
        grenade.PowerLevel = 2;
        profile.Grenade = grenade;
        var armor = profile.Armor;
        armor.ScoreFactorLevel = 4;
        profile.Armor = armor;
        profile.Boosters = new[] { new SaveGame.BoosterUpgrade { ItemId = 11, Level = 2 } };
        // LastSaveTime (string) and Rewards (array) stay null: nulls must come back as nulls.
        var save = SaveGame.CreateSaveGame();
        save.Profiles = new[] { profile };
        return save;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ProfileWrittenToPlayerPrefsReadsBackAfterRestart(bool binary)
    {
        if (binary) PCSaveGame.SaveBinaryToPlayerPrefs(MakeSave(), "Save", null);
        else PCSaveGame.SaveXmlToPlayerPrefs(MakeSave(), "Save", null);
        // After this reset, only what was written to player prefs is left to load.
        EngineHost.Reset();

        var save = SaveGame.CreateSaveGame();
        if (binary) PCSaveGame.LoadBinaryFromPlayerPrefs(save, "Save", null);
        else PCSaveGame.LoadXmlFromPlayerPrefs(save, "Save", null);

        // A save that was just loaded must not count as changed.
        Assert.False(save.IsDirty);
        var p = Assert.Single(save.Profiles);
        Assert.Equal("player-1", p.Id);
        Assert.Equal(7, p.Version);
        // The cast lets the check hold whatever numeric type Credits and Xp use.
        Assert.Equal(12500, (int)p.Credits);
        Assert.Equal(3400, (int)p.Xp);
        Assert.Equal(new[] { 1, 4, 9 }, p.Bought);
        Assert.Equal(new[] { 3, 0, 1 }, p.CompletedLevels);
        Assert.Equal(new[] { true, false, true, true }, p.Utilities);
        Assert.Equal(2, p.Characters.Length);
        Assert.Equal((2, 3, 5), (p.Characters[0].Id, p.Characters[0].WPPowerLevel, p.Characters[0].Energy));
        Assert.Equal((5, 1), (p.Characters[1].Id, p.Characters[1].WPClipSizeLevel));
        Assert.True(p.Grenade.Bought);
        Assert.Equal(2, p.Grenade.PowerLevel);
        Assert.Equal(4, p.Armor.ScoreFactorLevel);
        Assert.Equal((11, 2), (p.Boosters[0].ItemId, p.Boosters[0].Level));
        Assert.Null(p.LastSaveTime);
        Assert.Null(p.Rewards);
    }
}
