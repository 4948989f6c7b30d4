/*
 * Runs the end-of-level results board as one coroutine started by Show. It hides the pause menu
 * and HUD, waits, saves the score and picks a title from the stage's combat type and the player's
 * death. It then reveals the kill, score and XP rows one after another, adds the run's XP to the
 * database and animates the XP bar in small steps. Each time the bar crosses a level threshold,
 * the level rises, a score bonus is credited and a sound plays. Unlocks are checked and the game
 * saved before the buttons appear. Share arms a frame countdown that Update uses to post a
 * screenshot.
 */
using Skill;
using Skill.Android;
using Skill.Framework;
using Skill.Framework.Audio;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelScoreboard : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened scoreboard.
    /// </summary>
    public static LevelScoreboard Instance { get; private set; }

    public GameObject PauseMenu;
    public GameObject Hud;
    public GameObject Board;
    public GameObject Result;
    public GameObject Unlock;
    public GameObject KillCountRoot;
    public GameObject ScoreRoot;
    public GameObject XpRoot;
    public GameObject XpLevelRoot;
    public GameObject Buttons;
    public Text TitleText;
    public Text KillCountText;
    public Text ScoreText;
    public Text XpText;
    public Text XpLevelText;
    public Image XpFill;
    public Text UnlockText;
    public Text SmallRewardText;
    public Fading[] Fadings;
    public AudioClip LevelUpSound;
    public int FillSpeed = 20;
    public int FillTime = 3;
    public float StartDelay = 3f;
    public float Interval = 1.5f;
    private CheckUnlockedFeatures _CheckUnlockedFeatures;
    private AudioSource _Audio;
    /// <summary>
    /// Frame countdown for sharing, where -3 means idle. Share sets it to 2 and Update lowers it by
    /// one each frame: the screenshot is shared when it reaches 0, and the buttons return when it
    /// reaches -2. It then settles at -3 and stops.
    /// </summary>
    private int _ShareNext = -3;
    private NativeShare _NativeShare;

    private void Awake()
    {
        Instance = this;
        _ShareNext = -3;
        // The board stays hidden until ShowCoroutine turns it on.
        Board.SetActive(false);
        _CheckUnlockedFeatures = GetComponent<CheckUnlockedFeatures>();
        _Audio = GetComponent<AudioSource>();
    }

    public void Show()
    {
        StartCoroutine(ShowCoroutine());
    }

    public void Exit()
    {
        LevelLoadManager.Instance.LoadLevel("MainMenu", false);
    }

    private IEnumerator ShowCoroutine()
    {
        PauseMenu.SetActive(false);
        Hud.SetActive(false);
        yield return new WaitForSeconds(StartDelay);

        GameController.Instance.SaveScoreToDatabas();

        // Arena stages always get the achievements title, whether or not the player died. Other
        // stages pick failed or accomplished from the player's death.
        if (((StageData)Database.GetSelectedItem(ItemType.Stage)).CombatType == CombatType.Arena)
        {
            TitleText.text = TextManager.GetText("Achievements");
        }
        else if (ActorManager.Player.Health.IsDead)
        {
            TitleText.text = TextManager.GetText("MissionFailed");
        }
        else
        {
            TitleText.text = TextManager.GetText("MissionAccomplished");
        }

        Board.SetActive(true);
        Result.SetActive(true);
        Unlock.SetActive(false);

        foreach (var f in Fadings)
        {
            f.FadeToOne(true);
        }

        KillCountRoot.SetActive(false);
        ScoreRoot.SetActive(false);
        XpRoot.SetActive(false);
        XpLevelRoot.SetActive(false);
        Buttons.SetActive(false);

        // preXp is the total XP before this run's XP is added. The start of the current level is
        // read as the next-level threshold of the level below it.
        long preXp = Database.Xp;
        int xpLevel = Statics.GetXpLevel(preXp);
        long preLevelrequiredXp = Statics.GetNextXpLevel(xpLevel - 1);

        int score = GameController.Instance.Score;
        KillCountText.text = TextManager.GetText(GameController.Instance.DeadCount);
        ScoreText.text = TextManager.GetText(score);
        XpText.text = TextManager.GetText(GameController.Instance.Xp);
        // Row texts are filled while their roots are still inactive, so each later SetActive only
        // reveals a finished row.
        XpLevelText.text = GetXpText(xpLevel);

        yield return new WaitForSeconds(Interval);
        KillCountRoot.SetActive(true);
        PlayStepSound();

        yield return new WaitForSeconds(Interval);
        ScoreRoot.SetActive(true);
        PlayStepSound();

        yield return new WaitForSeconds(Interval);
        XpRoot.SetActive(true);
        PlayStepSound();

        yield return new WaitForSeconds(Interval);

        long newXp = GameController.Instance.Xp;
        // The full run XP is stored here, before the animation. The loop below only moves the
        // local copies preXp and newXp.
        Database.AddXp(newXp);

        long nextLevelrequiredXp = Statics.GetNextXpLevel(xpLevel);
        // Fraction of the current level already reached. For example, preXp 150 with the level
        // starting at 100 and the next at 300 gives (150-100)/(300-100) = 0.25.
        XpFill.fillAmount = (float)(preXp - preLevelrequiredXp) / (float)(nextLevelrequiredXp - preLevelrequiredXp);
        PlayStepSound();

        XpLevelRoot.SetActive(true);

        yield return new WaitForSeconds(Interval);

        long speed = FillSpeed;
        const float delay = 0.02f;

        // newXp / speed is integer division on long values. With newXp 5000 and FillSpeed 20, this
        // is 250 steps times 0.02, or 5 s. That exceeds FillTime 3, so speed becomes (long)(5000 /
        // 150) = 33 XP per step, about 152 steps.
        float time = newXp / speed * delay;

        if (time > FillTime)
        {
            speed = (long)(newXp / (FillTime / delay));
        }

        // Each pass moves at most speed XP from newXp into preXp, updates the bar and waits one
        // delay. When newXp is 0, the loop is skipped entirely.
        while (newXp > 0)
        {
            if (newXp > speed)
            {
                newXp -= speed;
                preXp += speed;
            }
            else
            {
                preXp += newXp;
                newXp = 0;
            }

            // At most one level is gained per pass. A later pass raises the level again while
            // preXp is still above the new threshold.
            if (preXp >= nextLevelrequiredXp)
            {
                xpLevel++;

                // The bonus is shown on the score and credited through Database.Sell. For example,
                // reaching level 5 gives 100 + 5*10 = 150.
                int extra = GetBonusScore(xpLevel);

                if (extra > 0)
                {
                    score += extra;
                    ScoreText.text = TextManager.GetText(score);
                    ScoreText.GetComponent<TextBonusController>().Bonus();
                    Database.Sell(extra);
                    SmallRewardText.gameObject.SetActive(true);
                    SmallRewardText.text = "+ " + TextManager.GetText(extra);
                }

                // The old upper threshold becomes the new base, so the fill restarts from the
                // bottom of the new level.
                preLevelrequiredXp = nextLevelrequiredXp;
                nextLevelrequiredXp = Statics.GetNextXpLevel(xpLevel);
                XpLevelText.text = GetXpText(xpLevel);
                PlayLevelUpSound();
            }

            XpFill.fillAmount = (float)(preXp - preLevelrequiredXp) / (float)(nextLevelrequiredXp - preLevelrequiredXp);

            yield return new WaitForSeconds(delay);
        }

        // Unlocks are checked after AddXp has already stored the new XP, and only then is the game
        // saved.
        _CheckUnlockedFeatures.Check();
        Database.SaveGame();

        Buttons.SetActive(true);

        if (_CheckUnlockedFeatures.HasUnlock)
        {
            Unlock.SetActive(true);
            UnlockText.text = _CheckUnlockedFeatures.GetText();
        }

        yield return null;
    }

    private string GetXpText(int level)
    {
        // The Persian layout puts the number before the label. Other languages put the label
        // first, as label : number.
        if (((TextManager)Localization.Instance).Persian)
        {
            return string.Format("{0} : {1}", TextManager.GetText(level), TextManager.GetText("XpLevel"));
        }
        else
        {
            return string.Format("{1} : {0}", TextManager.GetText(level), TextManager.GetText("XpLevel"));
        }
    }

    private void PlayStepSound()
    {

    }

    private void PlayLevelUpSound()
    {
        Global.Instance.PlayOneShot(_Audio, LevelUpSound, SoundCategory.FX);
    }

    private int GetBonusScore(int level)
    {
        return 100 + level * 10;
    }

    /// <summary>
    /// Drives the _ShareNext countdown one step per frame while it is above -3.
    /// </summary>
    private void Update()
    {
            if (_ShareNext > -3)
            {
                _ShareNext--;
            if(_ShareNext == 0)
            {
                ShareScreenShot();
            }
            else if (_ShareNext == -2)
            {
                Buttons.SetActive(true);
            }

        }
    }

    /// <summary>
    /// The countdown is armed only when a NativeShare component is found. The analytics social
    /// event is logged either way.
    /// </summary>
    public void Share()
    {
        if (_NativeShare == null)
        {
            _NativeShare = GetComponent<NativeShare>();
        }

        if (_NativeShare != null)
        {
            Buttons.SetActive(false);
            _ShareNext = 2;
        }

        if (GoogleAnalytics.Analytics != null)
            GoogleAnalytics.Analytics.LogSocial("Unknown", "Share Achievements", string.Empty);
    }

    /// <summary>
    /// Builds the share message from the selected area's description (text index 2) and the stage
    /// number, followed by the share URL. The URL is also passed on its own. The Persian branch
    /// reverses the game name and trimmed location with Utility.Reverse and uses fixed Persian
    /// labels.
    /// </summary>
    void ShareScreenShot()
    {
        if (_NativeShare != null)
        {
            Buttons.SetActive(false);
            AreaData area = Database.GetSelectedItem(ItemType.Area) as AreaData;
            StageData stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
            string location = Localization.Instance.GetText(area.KeyDesc, 2);
            int mission = stage.Number;

            if (((TextManager)Localization.Instance).Persian)
            {
                _NativeShare.ShareScreenshotWithText(
                    string.Format("{0}\n{1}: {2}\n{3}: {4}\n{5}",
                    Utility.Reverse(TextManager.GetText("GameName")),
                    "ناحیه", Utility.Reverse(location.Trim(new[] { '\n', '\r', '\t', ' ' })),
                    "مرحله", mission,
                    TextManager.GetText("ShareUrl")), TextManager.GetText("ShareUrl"), "دست آوردها");
            }
            else
            {
                _NativeShare.ShareScreenshotWithText(
                    string.Format("{0}\nLocation: {1}\nMission: {2}\n{3}",
                    TextManager.GetText("GameName"),
                    location, mission,
                    TextManager.GetText("ShareUrl")), TextManager.GetText("ShareUrl"), TextManager.GetText("Achievements"));
            }
        }
    }
}
