/*
 * Main menu controller built on MenuManager. Start picks music by language, hides other child
 * pages and shows StartPage. On the first pass it starts the game clock and Google Play sign-in;
 * later passes go to SecondPage and schedule a cloud save. Timers in Update start the music after
 * a short delay, quit after the fade-out and run the cloud save. The Menu or Escape key goes back
 * when no dialog is open. Once quitting starts, page and dialog requests are ignored, and credits
 * visibility is refreshed after each navigation.
 */
using Skill;
using Skill.Android;
using Skill.Framework;
using Skill.Framework.Audio;
using UnityEngine;

public class MainMenuManager : MenuManager
{
    public MenuPage SecondPage;
    public CommentDialog CommentDialog;
    public InviteDialog InviteDialog;
    public CheckServerDialog CheckServer;
    public GameObject Credits;

    public AudioController MusicP;
    public AudioController MusicE;
    /// <summary>
    /// Music plays outside the editor regardless of this flag, and inside the editor only when it
    /// is set.
    /// </summary>
    public bool EditorMusic;

    TimeWatch _QuitTW;
    TimeWatch _MusicDelayTW;
    /// <summary>
    /// Ensures the rating or invite prompt is shown at most once; after that, QuitGame quits
    /// directly.
    /// </summary>
    bool _IsCommentShowed;
    AudioController _Music;
    TimeWatch _SaveCloudTW;

    protected override void Start()
    {
        base.Start();

        if (Localization.Instance.SelectedLanguage.Name == "Persian")
        {
            _Music = MusicP;
        }
        else
        {
            _Music = MusicE;
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i).GetComponent<MenuPage>();
            // Only active child pages other than StartPage are hidden.
            if (child != null && child != StartPage && child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
            }
        }

        if (StartPage != null)
        {
            ShowPage(StartPage);
        }

        // The first-pass work runs only while GlobalSettings.FirstMenu is false, and the flag is
        // set here.
        if (!GlobalSettings.FirstMenu)
        {
            GlobalSettings.FirstMenu = true;
            GameClock.Instance.SetGameStartDateTime(System.DateTime.Now);
            Database.InitializeGooglePlay();
            if (!Database.Authenticated && !Database.Authenticating)
            {
                Database.Authenticate();
            }
        }
        else
        {
            GoogleAnalytics.DispatchHits();
            ShowPage(SecondPage);
            _SaveCloudTW.Begin(0.5f);
        }

        UpdateCredits();

        if (EditorMusic || !Application.isEditor)
        {
            _MusicDelayTW.Begin(0.2f);
        }

        GameInput.InputEnable = true;
        GameClock.Instance.BackToBase();
    }

    public void QuitGame()
    {
        // Once the quit timer is running, further calls are ignored.
        if (_QuitTW.IsEnabled)
            return;

        // If the player never commented, the rate dialog appears; otherwise there is a 30% chance
        // of the invite dialog. Both are shown only if no prompt was shown before, with Exit set
        // on the dialog.
        if (!Database.IsCommented && !_IsCommentShowed)
        {
            _IsCommentShowed = true;
            CommentDialog.Exit = true;
            CommentDialog.Show(null, string.Empty, Localization.Instance.GetText("RateUsRq", 2));
        }
        else if (!_IsCommentShowed && Random.value < 0.3f)
        {
            _IsCommentShowed = true;
            InviteDialog.Exit = true;
            InviteDialog.Show(null, string.Empty, string.Empty);
        }
        else
        {
            // The quit waits for the fade-out time plus 0.5 s, and Update then calls
            // Application.Quit.
            _QuitTW.Begin(FadingImage.Fading.FadeOutTime + 0.5f);
            FadingImage.Fading.FadeToOne(false);
            if (_Music != null && (EditorMusic || !Application.isEditor))
            {
                _Music["End"].Set();
            }

            GameClock.Instance.SaveGameTime();
            Database.SaveGame();

            if (GoogleAnalytics.Analytics != null)
            {
                GoogleAnalytics.Analytics.LogTiming("PlayTime", (long)Time.realtimeSinceStartup, "Game", "Total Time");
                GoogleAnalytics.DispatchHits();
            }
        }
    }

    protected override void Update()
    {
        if (_MusicDelayTW.IsEnabledAndOver)
        {
            _MusicDelayTW.End();
            if (_Music != null)
            {
                _Music["Start"].Set();
            }
        }

        if (_QuitTW.IsEnabledAndOver)
        {
            _QuitTW.End();
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape))
        {
            if (TopDialog == null)
            {
                // Back is used only with more than one page stacked, so the root page ignores the
                // key.
                if (TopPage != null && PageStackCount > 1)
                {
                    Back();
                }
            }
        }

        if (_SaveCloudTW.IsEnabledAndOver)
        {
            _SaveCloudTW.End();
            // Runs 0.5 s after a later-pass Start.
            Database.SaveGoogle();
        }

        base.Update();
    }

    public override void ShowDialog(Dialog dialog)
    {
        if (_QuitTW.IsEnabled)
            return;

        base.ShowDialog(dialog);
        UpdateCredits();
    }

    public override void ShowPage(MenuPage page)
    {
        if (_QuitTW.IsEnabled)
            return;

        base.ShowPage(page);
        UpdateCredits();
    }

    public override void Back()
    {
        base.Back();
        UpdateCredits();
    }

    void UpdateCredits()
    {
        // Credits are hidden while a dialog is on top, follow TopPage.Credits otherwise, and are
        // hidden when no page is shown.
        if (Credits != null)
        {
            if (TopDialog != null)
            {
                Credits.SetActive(false);
            }
            else if (TopPage != null)
            {
                Credits.SetActive(TopPage.Credits);
            }
            else
            {
                Credits.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each music method sets one of the Low, High and End states and resets the other two.
    /// </summary>
    public void LowMusic()
    {
        if (_Music != null && (EditorMusic || !Application.isEditor))
        {
            _Music["Low"].Set();
            _Music["High"].Reset();
            _Music["End"].Reset();
        }
    }

    public void HighMusic()
    {
        if (_Music != null && (EditorMusic || !Application.isEditor))
        {
            _Music["High"].Set();
            _Music["Low"].Reset();
            _Music["End"].Reset();
        }
    }

    public void EndMusic()
    {
        if (_Music != null && (EditorMusic || !Application.isEditor))
        {
            _Music["High"].Reset();
            _Music["Low"].Reset();
            _Music["End"].Set();
        }
    }

    /// <summary>
    /// Saves the game and ends the music before loading the selected area's level. With no area
    /// selected, only an error is logged.
    /// </summary>
    public void StartLevel()
    {
        Database.SaveGame();
        EndMusic();

        ItemData area = Database.GetSelectedItem(ItemType.Area);

        if (area != null)
        {
            if (GoogleAnalytics.Analytics != null)
                GoogleAnalytics.Analytics.LogEvent("FavoriteCharacter", "Play By", Database.GetSelectedItem(ItemType.Character).name, 0);

            LevelLoadManager.Instance.LoadLevel(((AreaData)area).LevelName, true);
        }
        else
        {
            Debug.LogError("Invalid level to load");
        }

        GoogleAnalytics.DispatchHits();
    }

    public void ContactUs()
    {
        var email = TextManager.GetText("Email");
        var subject = TextManager.GetText("EmailSubject");

        // The email body includes a writing area plus the device model and OS between separator
        // lines.
        var message = TextManager.GetText("WriteHere") + "\n\n\n\n________\n\n" 
            + TextManager.GetText("DoNotDelete") + "\n\nModel: " + SystemInfo.deviceModel 
            + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________";

        AndroidUtil.EmailUs(email, subject, message);
    }

    public void RateUs()
    {
        AndroidUtil.Instance.OpenRatePage();
    }

    public void LogScreen(string title)
    {
        if (GoogleAnalytics.Analytics != null)
            GoogleAnalytics.Analytics.LogScreen(title);
    }
}
