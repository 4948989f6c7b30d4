/*
 * Main start screen. It shows the selected character model with the isometric camera following it,
 * keeps the sign-in button in step with authentication, and sends the start button either into the
 * first stage or to area selection. Show sets the static Instance and the camera target, and Hide
 * clears both, so they are live only while the page is shown. A note about cloud saving appears at
 * most once, while cloud save is not requested, and whether it has appeared is kept in
 * PlayerPrefs.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Ads;
using UnityEngine.UI;

public class StartPage : MenuPage
{
    /// <summary>
    /// PlayerPrefs key holding 1 once the cloud-save note has appeared.
    /// </summary>
    private const string GOOGLENOTEID = "GOOGLENOTE";
    public static StartPage Instance { get; private set; }

    public IsometricCamera Camera;
    public Transform CharacterPosition;
    public MenuCharacter CharacterController;

    public GameObject SignIn;
    public GameObject LoadingPanel;

    public GameObject GoogleSaveNote;

    public Dialog SignInDialog;

    public MenuPage ScoreboardPage;
    public MenuPage AreaSelectPage;

    public NotificationButton Notification;

    public Text StartText;

    /// <summary>
    /// Id of the character whose model is currently spawned; the model is rebuilt only when the
    /// selected character's id differs from it.
    /// </summary>
    private int _PreCharacterId;
    private GameObject _PreCharacter;

    private static bool GoogleNoteShowed
    {
        get{
            if(PlayerPrefs.HasKey(GOOGLENOTEID))
            {
                return PlayerPrefs.GetInt(GOOGLENOTEID) > 0;
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetInt(GOOGLENOTEID, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    //--------------------------------------------------------------------------------

    public override void Show()
    {
        base.Show();

        Instance = this;

        ShowLoadingPanel(false);

        MainMenuLighting.Instance.SceneMode();

        var character = Database.GetSelectedItem(ItemType.Character);
        if (character != null && character.Id != _PreCharacterId)
        {
            _PreCharacterId = character.Id;

            // The previous model is destroyed before the new one is requested, so only one menu
            // character sits under CharacterPosition.
            if (_PreCharacter != null)
            {
                Destroy(_PreCharacter);
            }

            _PreCharacter = null;

            _PreCharacter = ((CharacterData)character).GetMenuCharacter();

            if (_PreCharacter != null)
            {
                // Parented with zeroed local position and rotation, so the model stands exactly on
                // the marker.
                _PreCharacter.transform.SetParent(CharacterPosition);
                _PreCharacter.transform.localPosition = Vector3.zero;
                _PreCharacter.transform.localRotation = Quaternion.identity;
            }
        }

        if (_PreCharacter != null)
        {
            // The camera is moved onto the character and FastUpdate is called, so it starts
            // already framed rather than moving from its old spot.
            Camera.transform.position = _PreCharacter.transform.position;

            Camera.Target = _PreCharacter.transform;
            Camera.enabled = true;
            CharacterController.AnimatorManager = _PreCharacter.GetComponent<MenuCharacterAnimatorManager>();

            Camera.FastUpdate();
        }
        else
        {
            Camera.enabled = false;
            CharacterController.AnimatorManager = null;
        }

        ((MainMenuManager)Menu).LowMusic();

        if (Database.IsAdsEnable)
        {
            PlatformManager.DisableBannerAds();
        }

        UpdateStartButton();

        // The flag is saved as soon as the note appears, even if the player never closes it.
        if (!Database.RequestCloudSave && !GoogleNoteShowed)
        {
            GoogleSaveNote.SetActive(true);
            GoogleNoteShowed = true;
        }
    }

    public void ShowLoadingPanel(bool show)
    {
        LoadingPanel.SetActive(show);
    }

    public void CloseGoogleNote()
    {
        GoogleSaveNote.SetActive(false);
    }

    public void UpdateStartButton()
    {
        if (IsPlayedBefore())
        {
            StartText.text = TextManager.GetText("ContinueGame");
        }
        else
        {
            StartText.text = TextManager.GetText("StartGame");
        }
    }

    /// <summary>
    /// Returns false only for a fresh player, whose selected stage is 11001 in area 1 and not yet
    /// completed. Any other stage, or no selected stage, counts as played before.
    /// </summary>
    private bool IsPlayedBefore()
    {
        var data = Database.GetSelectedItem(ItemType.Stage) as StageData;

        if(data != null && data.Id == 11001 && data.Area.Id == 1 && Database.IsStageNotCompletedBefore(data))
        {
            return false;
        }

        return true;
    }
    //--------------------------------------------------------------------------------

    public override void Hide()
    {
        base.Hide();

        Camera.Target = null;
        Camera.enabled = false;
        CharacterController.AnimatorManager = null;

        Instance = null;
    }

    //--------------------------------------------------------------------------------

    protected override void Update()
    {
        // Sign-in visibility is kept up only while this page is on top, and SetActive is called
        // only when the state actually changes.
        if (Menu.TopPage == this)
        {
            if (Database.Authenticated)
            {
                if (SignIn.activeSelf)
                {
                    SignIn.SetActive(false);
                }
            }
            else
            {
                if (!SignIn.activeSelf)
                {
                    SignIn.SetActive(true);
                }
            }
        }

        base.Update();
    }

    //--------------------------------------------------------------------------------

    public void Authenticate()
    {
        // Cloud save is requested before Google Play starts up and authenticates; this also keeps
        // the cloud-save note from showing in Show.
        Database.RequestCloudSave = true;

        Database.InitializeGooglePlay();

        Database.Authenticate();

        if (GoogleAnalytics.Analytics != null)
        {
            GoogleAnalytics.Analytics.LogEvent("Google Save", "Enable", "Enable Google Save", 0);
        }
    }
    
    public void ShowScoreboard()
    {
		if (Localization.Instance.SelectedLanguage.Name == "Persian")
		{
			Menu.ShowPage(ScoreboardPage);
		}
		else
		{
			Database.Instance.ShowLeaderboardUI();
		}
    }
    
    public void NextPage()
    {
        // A pending forced notification takes the click. Only when none shows does the button
        // navigate: returning players go to area selection and a fresh player goes straight into
        // the level.
        if (!Notification.ShowForceIfExist())
        {
            if (IsPlayedBefore())
            {
                Menu.ShowPage(AreaSelectPage);
            }
            else
            {
                ((MainMenuManager)Menu).StartLevel();
            }
        }
    }
}
