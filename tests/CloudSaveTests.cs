using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Sign-in and cloud save, as the first menu entry starts them when the player asked for cloud save.
/// </summary>
public class CloudSaveTests : EngineTest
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
    public void ProgressSavedToTheCloudIsMergedIntoAFreshDevice()
    {
        Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, "Player" + Guid.NewGuid().ToString("N"));
        try
        {
            StartGame();
            Assert.True(Database.Authenticated);
            Database.Sell(500);
            Database.SaveGame();
            Database.SaveGoogle();
            EngineHost.Run(1);

            EngineHost.Reset();
            PlayerPrefs.DeleteAll();
            StartGame();
            Assert.Equal(1500, Database.Credits);
        }
        finally
        {
            Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, null);
        }
    }
}
