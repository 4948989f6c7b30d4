/*
 * Shows the game clock's remaining time as mm:ss on the attached Text, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockTimeLeft : MonoBehaviour
{
    private Text _Text;

    void Start()
    {
        _Text = GetComponent<Text>();
    }

    void Update()
    {
        if (GameClock.Instance != null)
        {
            int s = GameClock.Instance.TimeLeft;
            // E.g. 125 seconds gives 02:05; with no clock the text shows 00:00.
            int mins = s / 60;
            int secs = s % 60;
            _Text.text = string.Format("{0:D2}:{1:D2}", mins, secs);
        }
        else
        {
            _Text.text = "00:00";
        }
    }
}
