using System;
using System.Diagnostics;
using System.IO;
using GooglePlayGames;
using Skill.Android;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs that reach out: free credits, the score board and its name dialog, rating and contact,
/// the inbox and the cross-promotion page, with the game's servers answered on this machine or absent.
/// </summary>
public class OnlineJobsTests : HostTest, IDisposable
{
    public OnlineJobsTests()
    {
        // A fresh install: nothing kept from the servers yet.
        Directory.Delete(Application.persistentDataPath, true);
        AndroidUtil.Instance.Calls.Clear();
    }

    void IDisposable.Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_SERVERS", null);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, null);
        AndroidUtil.Instance.Market = AndroidUtil.MarketType.GooglePlay;
        Dispose();
    }

    [Fact]
    public void FreeCreditsWithoutAVideoSayNoAdsAndGiveNothing()
    {
        Launch();
        int credits = Database.Credits;
        Tap("BuyCredits");
        Assert.Contains(TextManager.GetText("NoAdsAvailable"), Tap("Package#1"));
        Tap("Ok");
        Tap("FreeCredits");
        Assert.Contains(TextManager.GetText("NoAdsAvailable"), Tap("Magnet"));
        Assert.Equal(credits, Database.Credits);
    }

    // Another device's score reaches the board.
    static void OtherPlayerPosts(string id, string name, long xp)
    {
        var form = new WWWForm();
        form.AddField("Id", id);
        form.AddField("Name", name);
        form.AddField("Xp", xp + "|0");
        new WWW("http://scores.example/gamedata/EnemyNightmare/postScore.php", form);
    }

    [Fact]
    public void ScoreboardShowsTheServersRanksOrTheInternetError()
    {
        Launch("Persian", "none");
        var screen = Tap("Scoreboard");
        Assert.Contains("[GameScoreboardPage]  \"---\"  \"" + GlobalSettings.MyInstance.SavedName + "\"  \"---\"", screen);
        Assert.Contains(TextManager.GetText("InternetError"), screen);

        Environment.SetEnvironmentVariable("GAME_SERVERS", null);
        OtherPlayerPosts("other-1", "Sara", 400);
        OtherPlayerPosts("other-2", "Ali", 900);
        // This device posted before under another name: its row comes back and the name is taken.
        OtherPlayerPosts(SystemInfo.deviceUniqueIdentifier, "Reza", 600);
        screen = Tap("Refresh");
        Assert.StartsWith("[GameScoreboardPage]  \"1\"  \"Ali\"  \"900\"  \"2\"  \"Reza\"  \"600\"  \"3\"  \"Sara\"  \"400\"  \"2\"  \"Reza\"  \"600\"", screen);
        Assert.Equal("Reza", GlobalSettings.MyInstance.SavedName);
    }

    [Fact]
    public void ATypedNameIsConvertedAndStoredButThePostStopsWithoutTheSecret()
    {
        // No server: the score page shows the stored name in the player's own row.
        Launch("Persian", "none");
        Tap("Scoreboard");
        Assert.Contains("Name[\"" + TextManager.GetText("User") + "\"]", Tap("EnterName"));

        // An empty name is refused before any post.
        Assert.True(Display.Type("Name", string.Empty));
        Assert.Contains(TextManager.GetText("InvalidName"), Tap("Ok"));

        // Typed on a Latin keyboard, the name ends in Persian letters (those of the same keys). The post
        // signs its fields with the hidden secret, which this build doesn't have: the tap fails there
        // (Unity logs it), after the name is stored.
        Tap("EnterName");
        Assert.True(Display.Type("Name", "kian"));
        Assert.Contains("Name[\"نهشد\"]", Display.Render());
        Assert.Throws<NullReferenceException>(() => Display.Tap("Ok"));
        Assert.StartsWith("[GameScoreboardPage]  \"---\"  \"نهشد\"  \"---\"", Tap("Refresh"));
    }

    [Fact]
    public void EnglishScoreboardIsTheServicesBoardOfTheReportedScoresUntilTheBackKey()
    {
        // The first tap signs the player in, the next reports the XP and opens the service's board.
        Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, "Sara");
        Launch();
        Tap("Scoreboard");
        Assert.StartsWith("[Leaderboard]  \"1\"  \"Sara\"  \"0\"\n", Tap("Scoreboard"));

        EngineHost.Reset();
        Environment.SetEnvironmentVariable(PlayGamesPlatform.LocalPlayerSetting, "Kian");
        Launch();
        // Signed in, the player has a profile of their own on this device.
        Tap("Scoreboard");
        Database.AddXp(2500);
        Database.SaveGame();
        Assert.Equal("[Leaderboard]  \"1\"  \"Kian\"  \"2500\"  \"2\"  \"Sara\"  \"0\"\n", Tap("Scoreboard"));
        Display.Back();
        EngineHost.Run(0.5f);
        Assert.StartsWith("[StartPage]", Display.Render());
    }

    // A start of the game in a process of its own: the host reading these typed lines; what it printed.
    static string StartHost(string input)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using (var host = Process.Start(start))
        {
            host.StandardInput.Write(input);
            host.StandardInput.Close();
            var output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void PersianScoreboardListsAtTheNextStartTheScoresTheServerKept()
    {
        Launch("Persian");
        OtherPlayerPosts("other-1", "Sara", 400);
        OtherPlayerPosts("other-2", "Ali", 900);
        Assert.Contains("[GameScoreboardPage]  \"1\"  \"Ali\"  \"900\"  \"2\"  \"Sara\"  \"400\"", StartHost("tap Scoreboard\nwait 1\nquit\n"));
    }

    [Fact]
    public void RateNeedsTheMarketLoginThenRecordsTheRatingAndQuitsAndContactSendsMail()
    {
        Launch();
        Tap("ContactUs");
        Assert.StartsWith("EmailUs " + TextManager.GetText("Email") + "\nSubject: " + TextManager.GetText("EmailSubject") + "\n" + TextManager.GetText("WriteHere"), Assert.Single(AndroidUtil.Instance.Calls));

        // Leaving the game asks for a rating first.
        AndroidUtil.Instance.Market = AndroidUtil.MarketType.Bazzar;
        Assert.StartsWith("[CommentDialog]", Tap("Quit"));
        Assert.Contains(TextManager.GetText("PleaseLoginBazaar"), Tap("Rate"));
        Assert.StartsWith("[CommentDialog]", Display.Render());
        Assert.False(Database.IsCommented);

        AndroidUtil.Instance.Market = AndroidUtil.MarketType.GooglePlay;
        Tap("Rate", 3);
        Assert.Contains("OpenRatePage", AndroidUtil.Instance.Calls);
        Assert.True(Database.IsCommented);
        Assert.True(EngineHost.QuitRequested);
    }

    // The newest one opens at once; the other shows its unread mark until it is read, and after a restart.
    [Fact]
    public void InboxListsTheServersNotificationsAndKeepsWhatWasRead()
    {
        Launch();
        Assert.StartsWith("[NotificationListPage]  \"Welcome\"  <Unread>  \"New version\"  \"New version\"  \"A new version", Tap("Inbox"));
        Assert.StartsWith("[NotificationListPage]  \"Welcome\"  \"New version\"  \"Welcome\"", Tap("Notification#1"));
        Tap("Back");

        EngineHost.Reset();
        Launch();
        Assert.StartsWith("[NotificationListPage]  \"Welcome\"  \"New version\"", Tap("Inbox"));
    }

    [Fact]
    public void ProductsPageShowsAGameFromTheListOrNoProducts()
    {
        Launch(null, "none");
        Assert.StartsWith("[ProductsPage]\n   >  Next  Back", Tap("MoreGames"));
        Assert.True(UnityEngine.Object.FindObjectOfType<ProductsPage>().NoProducts.activeSelf);

        EngineHost.Reset();
        Launch();
        Tap("MoreGames");
        var page = UnityEngine.Object.FindObjectOfType<ProductsPage>();
        Assert.False(page.NoProducts.activeSelf);
        Assert.NotNull(page.GameImage.sprite);
        Tap("Market");
        Assert.Contains("OpenPage com.example.racer", AndroidUtil.Instance.Calls);
    }

    // Started without the servers: once they answer, the list comes with the retry 200 s on.
    [Fact]
    public void ProductsPageShowsTheGameOfAListThatCameLate()
    {
        Launch(null, "none");
        Tap("MoreGames");
        var page = UnityEngine.Object.FindObjectOfType<ProductsPage>();
        Assert.True(page.NoProducts.activeSelf);

        Environment.SetEnvironmentVariable("GAME_SERVERS", null);
        EngineHost.Run(200);
        Assert.StartsWith("[ProductsPage]\n   >  Market  Next  Back", Tap("Next"));
        Assert.True(page.GameImage.enabled);
    }
}
