using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start: the host's own scene builders run the game from the first scene, and a player's taps
/// go from the main menu into the level and back.
/// </summary>
public class HostTests : HostTest
{
    [Fact]
    public void StartOpensTheMainMenusStartPage()
    {
        Launch();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        var screen = Display.Render();
        Assert.StartsWith("[StartPage]  \"Start\"", screen);
        Assert.Contains("Settings", screen);
        Assert.Contains("[Credits]  \"1,000\"", screen);
    }

    [Fact]
    public void PlayerGoesThroughThePagesIntoTheLevelAndBack()
    {
        Launch();
        // A new player's first stage starts at once; back from it, the area page opens.
        Tap("Start", 4);
        QuitLevel();
        Assert.StartsWith("[AreaSelectPage]", Display.Render());

        Tap("Next");
        Assert.StartsWith("[StageSelectPage]  \"Defeat 1 waves of enemies.", Display.Render());
        Tap("Next");
        Assert.StartsWith("[SelectCharacterPage]  \"Soldier\"", Display.Render());
        Tap("Next");
        Assert.StartsWith("[SelectEquipmentPage]", Display.Render());
        Tap("StartGame", 4);
        QuitLevel();
        Assert.StartsWith("[AreaSelectPage]", Display.Render());
    }
}
