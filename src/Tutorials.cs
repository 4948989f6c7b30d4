/*
 * Menu manager that runs tutorial pages over the paused game. Check picks which tutorial to show
 * and arms a one-second delay. Update then shows it, pausing time, input and optionally audio, and
 * records the tutorial's bit in GlobalSettings.ViewTutorial. Pages advance through Next, called
 * from the UI or when the page's WaitForInput reports done. After the last page the game resumes
 * and Check runs again to chain any further pending tutorial; when none is left, the component
 * disables itself and hands over to UpgradeWeaponDialog.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Text;

public class Tutorials : MenuManager
{
    /// <summary>
    /// Indices 0 to MaxPage - 1 form the basic tutorial. MaxPage to MaxPage + 5 hold the
    /// single-page grenade, mortar, character-change, booster, grenade-reward and mortar-reward
    /// tutorials.
    /// </summary>
    public MenuPage[] Pages;

    public bool PauseAudioListener;

    public int MaxPage = 6;

    public static Tutorials Instance { get; private set; }

    private float _SavedTimeScale;

    private TimeWatch _DelayShow;

    /// <summary>
    /// Bit that is OR-ed into ViewTutorial when the pending tutorial is shown.
    /// </summary>
    private int _SaveValue;

    /// <summary>
    /// One-shot requests; each is cleared when its tutorial is scheduled and is not checked against
    /// ViewTutorial.
    /// </summary>
    private bool _ShowBooster;
    private bool _ShowGrenade;
    private bool _ShowMortar;

    private WaitForInput _WaitForInput;

    //--------------------------------------------------------------------------------

    public bool IsVisible { get; private set; }

    //--------------------------------------------------------------------------------

    public void ShowBoosterReward()
    {
        _ShowBooster = true;
    }

    public void ShowGrenadeReward()
    {
        _ShowGrenade = true;
    }

    public void ShowMortarReward()
    {
        _ShowMortar = true;
    }

    //--------------------------------------------------------------------------------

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
            var tut = transform.GetChild(i).GetComponent<MenuPage>();
            if (tut != null)
            {
                if (tut.gameObject.activeSelf)
                {
                    tut.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Check(bool basic)
    {
        // Once Check has found nothing left and disabled the component, later calls do nothing.
        if (!enabled)
        {
            return;
        }

        float delay = 1;

        var viewed = GlobalSettings.MyInstance.ViewTutorial;

        // The basic tutorial runs from page 0 whatever the viewed bits are. The other tutorials
        // are tried in order and only the first match is scheduled; with viewed = 4 and the mortar
        // unlocked, the grenade is skipped and page MaxPage + 1 with bit 8 is chosen.
        if (basic)
        {
            _PageIndex = 0;
            _SaveValue = 2;
            _DelayShow.Begin(delay);
        }
        else
        {
            if ((viewed & 4) != 4 && Database.IsGrenadeUnlocked())
            {
                _SaveValue = 4;
                _PageIndex = MaxPage;
                _DelayShow.Begin(delay);
            }
            else if ((viewed & 8) != 8 && Database.IsMortarUnlocked())
            {
                _SaveValue = 8;
                _PageIndex = MaxPage + 1;
                _DelayShow.Begin(delay);
            }
            else if ((viewed & 16) != 16 && Database.IsChangeCharacterUnlocked())
            {
                _SaveValue = 16;
                _PageIndex = MaxPage + 2;
                _DelayShow.Begin(delay);
            }
            else if (_ShowBooster)
            {
                _ShowBooster = false;

                _SaveValue = 1024;
                _PageIndex = MaxPage + 3;
                _DelayShow.Begin(delay);
            }
            else if (_ShowGrenade)
            {
                _ShowGrenade = false;

                _SaveValue = 2048;
                _PageIndex = MaxPage + 4;
                _DelayShow.Begin(delay);
            }
            else if (_ShowMortar)
            {
                _ShowMortar = false;

                _SaveValue = 4096;
                _PageIndex = MaxPage + 5;
                _DelayShow.Begin(delay);
            }
            else
            {
                enabled = false;

                if (UpgradeWeaponDialog.Instance != null)
                {
                    UpgradeWeaponDialog.Instance.Check();
                }
            }
        }
    }
    
    public virtual void Show()
    {
        if (IsVisible)
        {
            return;
        }

        GameInput.InputEnable = false;

        IsVisible = true;
        // The time scale is stored so that UnPauseGame restores the earlier value instead of
        // assuming 1.
        _SavedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        AudioListener.pause = PauseAudioListener;

        ShowPage(Pages[_PageIndex]);
    }

    public override void ShowPage(MenuPage page)
    {
        // Picks up the page's WaitForInput, if there is one, so Update can advance automatically.
        _WaitForInput = page.GetComponent<WaitForInput>();
        base.ShowPage(page);
    }

    //--------------------------------------------------------------------------------

    void UnPauseGame()
    {
        if (!IsVisible)
        {
            return;
        }

        GameInput.InputEnable = true;

        Time.timeScale = _SavedTimeScale;
        Global.IsGamePaused = false;

        AudioListener.pause = false;

        Clear();

        IsVisible = false;
    }
    
    int _PageIndex;

    /// <summary>
    /// Closes the current page first. A single-page tutorial at index MaxPage or above is already
    /// past MaxPage after the increment, so it resumes the game at once. Basic pages step from 0 to
    /// MaxPage - 1 and resume after the last one.
    /// </summary>
    public void Next()
    {
        Back();

        _PageIndex++;

        if (_PageIndex < MaxPage)
        {
            ShowPage(Pages[_PageIndex]);
        }
        else
        {
            UnPauseGame();
            Check(false);
        }
    }
    
    //--------------------------------------------------------------------------------    
    protected override void Update()
    {
        base.Update();

        if (_DelayShow.IsEnabledAndOver)
        {
            _DelayShow.End();

            Show();
            // The bit is recorded when the tutorial is shown, not when it is finished.
            GlobalSettings.MyInstance.ViewTutorial |= _SaveValue;
        }
        else if (_WaitForInput != null && _WaitForInput.IsDone)
        {
            _WaitForInput = null;
            Next();
        }
    }
}
