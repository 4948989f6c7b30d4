/*
 * Countdown shown as m:ss for Resistance and TimeLimit stages; for any other stage the object
 * turns itself off in Start. When the count hits zero, a TimeLimit stage kills the player and a
 * Resistance stage wins the game. The text then stays for two seconds before the object hides.
 * Pause and Resume stop and restart the countdown from the stored remaining time. Instance is set
 * in Awake for outside callers.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    public GameObject ArtilleryStarts;
    public static GameTimer Instance { get; private set; }
    private Text _Text;
    private StageData _Stage;

    private TimeWatch _TW;
    private TimeWatch _DisableTW;
    private float _TimePauseLeft;
    private int _Time;

    private void Awake()
    {
        Instance = this;

        _Text = GetComponent<Text>();
        _Text.text = string.Empty;
    }

    private void Start()
    {
        ArtilleryStarts.SetActive(false);
        _Stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
        if (_Stage.CombatType == CombatType.Resistance || _Stage.CombatType == CombatType.TimeLimit)
        {
            _TW.Begin(_Stage.Duration);
            // Truncates to whole seconds: 75.6 seconds shows as "1:15".
            var time = (int)_TW.TimeLeft;
            this._Time = time;
            this._Text.text = string.Format("{0}:{1:00}", time / 60, time % 60);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The disable watch is checked before the countdown, so the hide happens on a later frame
        // than the one where time ran out.
        if (_DisableTW.IsEnabledAndOver)
        {
            _DisableTW.End();
            gameObject.SetActive(false);
        }

        if (_TW.IsEnabledAndOver)
        {
            _TW.End();
            if (_Stage.CombatType == CombatType.TimeLimit)
            {
                GameController.Instance.KillPlayer();
            }
            else if (_Stage.CombatType == CombatType.Resistance)
            {
                GameController.Instance.WinGame();
            }
            // Starting the disable watch also blocks Resume from restarting an expired countdown.
            _DisableTW.Begin(2f);
        }

        if (_TW.IsEnabled)
        {
            var time = (int)_TW.TimeLeft;
            // The text is rebuilt only when the whole-second value changes.
            if (_Time != time)
            {
                this._Time = time;
                this._Text.text = string.Format("{0}:{1:00}", time / 60, time % 60);
                // Under ten seconds the text turns red, and Resistance stages show the artillery
                // object; neither change is reverted in this code.
                if (time < 10)
                {
                    _Text.color = Color.red;
                    if (_Stage.CombatType == CombatType.Resistance)
                    {
                        ArtilleryStarts.SetActive(true);
                    }
                }
            }
        }
    }

    public void Pause()
    {
        if (gameObject.activeSelf && _TW.IsEnabled)
        {
            _TimePauseLeft = _TW.TimeLeft;
            _TW.End();
        }
    }

    public void Resume()
    {
        // Does nothing while the countdown is already running or after it has expired.
        if (gameObject.activeSelf && !_TW.IsEnabled && !_DisableTW.IsEnabled)
        {
            _TW.Begin(_TimePauseLeft);
        }
    }
}
