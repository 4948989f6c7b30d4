using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Sign-in and cloud save, as the first menu entry starts them when the player asked for cloud save,
/// and as the start page's sign-in does.
/// </summary>
public class CloudSaveTests : HostTest
{
    // A fresh start on this device: the Database, then the first main menu entry.
    static void StartGame()
    {
        var database = new GameObject("Database");
        database.SetActive(false);
        new GameObject("Character").transform.SetParent(database.transform);
        database.transform.GetChild(0).gameObject.AddComponent<CharacterData>().Id = 1001;
        database.AddComponent<Database>();
        database.SetActive(true);
        new GameObject("Strings").AddComponent<TextManager>();
        new GameObject("GameClock").AddComponent<GameClock>();
        GlobalSettings.FirstMenu = false;
        Database.RequestCloudSave = true;
        new GameObject("Menu").AddComponent<MainMenuManager>();
        EngineHost.Run(1);
    }

    [Fact]
    public void WithoutAPlayerSignInEndsNotSignedIn()
    {
        StartGame();
        Assert.False(Database.Authenticating);
        Assert.False(Database.Authenticated);
    }

    [Fact]
    public void ProgressSavedToTheCloudComesBackOnASecondDevice()
    {
        Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, "Kian");
        try
        {
            Launch();
            Database.Sell(500);
            Tap("SignIn", 1);
            // Back in the menu from a stage, the progress goes to the cloud.
            Tap("Start", 4);
            QuitLevel();
            EngineHost.Run(1);

            // Another device: a save folder of its own, the same player.
            Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Environment.GetEnvironmentVariable("GAME_PREFS_DIR") + "-second-device");
            EngineHost.Reset();
            Launch();
            Tap("SignIn", 1);
            Assert.Equal(1500, Database.Credits);
        }
        finally
        {
            Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, null);
        }
    }
}
