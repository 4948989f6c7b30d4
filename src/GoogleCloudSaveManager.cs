/*
 * Wraps Google Play Games sign-in, leaderboard and saved-game calls behind one object. Initialize
 * has to run first: it enables saved games and activates the Play Games platform, and later
 * methods cast Social.Active to PlayGamesPlatform. Saving and loading both open the same named
 * snapshot and meet in SavedGameOpened, which either commits the stored profile string or reads
 * the data back and hands it to Database. Failure paths and the end of a load or save hide the
 * StartPage loading panel when one exists.
 */
using System.Linq;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;

public class GoogleCloudSaveManager
{
    public const bool PlayGamesDebugLogsEnabled = true;

    private const string LeaderboardId = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Set before the sign-in request and cleared in its callback, so a second Authenticate while
    /// one is pending is ignored.
    /// </summary>
    private bool _Authenticating;

    /// <summary>
    /// Snapshot name used by both save and load; after a successful open for loading it takes the
    /// opened file's name.
    /// </summary>
    private string _AutoSaveName = "Autosaved";

    /// <summary>
    /// Profile text waiting to be committed; SaveGame sets it and SavedGameOpened reads it once the
    /// asynchronous open completes.
    /// </summary>
    private string _SavedProfile;

    public string GetUserId()
    {
        // Returns null rather than throwing when nobody is signed in.
        return Authenticated ? ((PlayGamesPlatform)Social.Active).GetUserId() : null;
    }

    public void Initialize()
    {
        //here we configure the Play Games platform
        PlayGamesPlatform.DebugLogEnabled = PlayGamesDebugLogsEnabled;

        // EnableSavedGames is needed for the SavedGame client that SaveGame and LoadFromCloud use.
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        //then we activate it
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(LeaderboardId);
    }

    public void Authenticate()
    {
        if (Authenticated || _Authenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        //try for a silent signin
        PlayGamesPlatform.Activate();

        _Authenticating = true;
        // The callback runs asynchronously; on success it tells Database to start its cloud login,
        // on failure it only logs.
        Social.localUser.Authenticate((success) =>
        {
            _Authenticating = false;

            if (success)
            {
                Debug.Log("Login successful!");

                Database.CloudLogin();
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    public bool Authenticating
    {
        get
        {
            return _Authenticating;
        }
    }

    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void ShowLeaderboardUI()
    {
        // Leaderboard, achievement and score calls do nothing when not signed in.
        if (Authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderboardId);
        }
    }

    public void ShowAchievementsUI()
    {
        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void PostToLeaderboard(int score)
    {
        if (Authenticated)
        {
            Social.ReportScore(score, LeaderboardId, (success) =>
            {
                if (success)
                {
                    Debug.Log("Post Score Successeed");
                }
                else
                {
                    Debug.Log("Post Score Failed");
                }
            });
        }
    }

    public void PostToLeaderboardAndShow(int score)
    {
        if (Authenticated)
        {
            Social.ReportScore(score, LeaderboardId, (success) =>
            {
                if (success)
                {
                    // Called without an ID, so it relies on the default leaderboard set in
                    // Initialize, and runs only after the score was accepted.
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    internal void SaveGame(string savedProfile)
    {
        // Unlike LoadFromCloud, a save attempt while signed out leaves the loading panel
        // untouched.
        if (Authenticated)
        {
            _SavedProfile = savedProfile;
            Debug.Log("Saving progress to the cloud...");
            // Save and load share SavedGameOpened, and each open tells it whether to commit or
            // read, so an open still pending keeps its own purpose.
            //Open the saved game using automatic conflict resolution
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(_AutoSaveName,
                DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, (status, game) => SavedGameOpened(status, game, true));
        }
    }

    private void ProcessCloudData(byte[] cloudData)
    {
        // Null data means the snapshot has never been written; the panel is hidden and Database is
        // not called.
        if (cloudData == null)
        {
            Debug.Log("No data saved to the cloud yet...");

            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }

            return;
        }

        try
        {
            // ASCII turns any character above 127 into '?', so only plain ASCII profile text
            // survives the round trip with GetBytes in SavedGameOpened.
            var savedString = System.Text.ASCIIEncoding.ASCII.GetString(cloudData);

            Database.ProcessCloudData(savedString);
        }
        catch (Exception exception)
        {
            // A failure inside Database.ProcessCloudData is logged rather than thrown, and the
            // panel is still hidden.
            Debug.LogException(exception);

            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }
        }
    }

    public void LoadFromCloud()
    {
        if (Authenticated)
        {
            //we are not saving
            Debug.Log("Loading game progress from the cloud.");

            //Open the saved game using automatic conflict resolution
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(_AutoSaveName,
            DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, (status, game) => SavedGameOpened(status, game, false));
        }
        else
        {
            // Hides the panel right away so a caller that showed it does not wait for a load that
            // never starts.
            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }
        }
    }

    /* HELPER METHODS */
    // delegates
    public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game, bool saving)
    {
        // The saving branch also needs a stored profile; with saving true and an empty one,
        // control falls through to the read branch and loads instead. The played time written
        // comes from Database.TotalTimePlayed, which UseLongestPlaytime compares when choosing
        // between conflicting snapshots.
        if (status == SavedGameRequestStatus.Success)
        {
            //if we are saving then continue
            if (saving && !string.IsNullOrEmpty(_SavedProfile))
            {
                //then we are saving
                var totalTime = Database.TotalTimePlayed;

                //handle updating the description to include the source of the update
                var updateForMetadata = new SavedGameMetadataUpdate.Builder()
                    .WithUpdatedPlayedTime(totalTime)
                    .WithUpdatedDescription("Saved Game at " + DateTime.Now)
                    .Build();

                var savedData = System.Text.ASCIIEncoding.ASCII.GetBytes(_SavedProfile);

                //commit the update
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updateForMetadata, savedData, SavedGameWritten);

                // The note appears as soon as the commit is requested, before SavedGameWritten
                // reports whether it succeeded.
                SaveNote.Show();
            }
            //otherwise try to load game from cloud
            else
            {
                //we are loading
                _AutoSaveName = game.Filename;

                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            // An open failure ends the flow here, so the panel is hidden for both save and load.
            Debug.LogWarning("Error opening game: " + status);

            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }
        }
    }

    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);

            ProcessCloudData(data);

            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }
        }
        else
        {
            Debug.LogWarning("Error reading game: " + status);

            if (StartPage.Instance != null)
            {
                StartPage.Instance.ShowLoadingPanel(false);
            }
        }
    }

    public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game " + game.Description + " written");
        }
        else
        {
            Debug.LogWarning("Error saving game: " + status);
        }

        // Runs for both outcomes, so the save flow ends with the panel hidden.
        if (StartPage.Instance != null)
        {
            StartPage.Instance.ShowLoadingPanel(false);
        }
    }
}
