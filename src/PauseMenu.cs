using UnityEngine;
using Skill.Framework;

/// <summary>
/// The in-level pause menu. StartPage is the pause page; closing the last page resumes the game.
/// </summary>
public class PauseMenu : MenuManager
{
    public ChangeCharacterPage ChangeCharacterPage;

    public static PauseMenu Instance { get; private set; }

    // Set when the player gives up or the level ends; the last stand is not granted then.
    public bool PlayerQuit { get; set; }

    public bool IsVisible { get; private set; }

    private float _SavedTimeScale;

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < transform.childCount; i++)
        {
            var page = transform.GetChild(i).GetComponent<MenuPage>();
            if (page != null && page.gameObject.activeSelf)
            {
                page.gameObject.SetActive(false);
            }
        }
    }

    public void PauseGame()
    {
        if (IsVisible)
        {
            return;
        }
        IsVisible = true;
        _SavedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        Global.IsGamePaused = true;
        AudioListener.pause = true;
        ShowPage(StartPage);
    }

    public void Resume()
    {
        if (!IsVisible)
        {
            return;
        }
        IsVisible = false;
        Clear();
        Time.timeScale = _SavedTimeScale;
        Global.IsGamePaused = false;
        AudioListener.pause = false;
    }

    public void ChangeCharacter()
    {
        PauseGame();
        ShowPage(ChangeCharacterPage);
    }

    /// <summary>
    /// Gives up the level: the player dies without a last stand and the end board follows.
    /// </summary>
    public void Quit()
    {
        PlayerQuit = true;
        Resume();
        GameController.Instance.KillPlayer();
    }

    public override void Back()
    {
        base.Back();
        if (IsVisible && PageStackCount == 0)
        {
            Resume();
        }
    }
}
