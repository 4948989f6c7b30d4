/*
 * Briefly shows a challenge result banner. ShowMission sets the text, shows the success or failure
 * icon with a matching border colour, enables the component and starts a ShowTime timer. Update
 * hides the root and disables the component when the timer ends, so it stops polling until the
 * next call.
 */
using Skill;
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class MissionStateHud : MonoBehaviour 
{
    public GameObject Root;
    public Text Text;
    public Image Border;
    public Image Success;
    public Image Failed;
    public float ShowTime = 2f;

    TimeWatch _TW;

    public void ShowMission(int missionId, bool succeed)
    {
        _TW.Begin(ShowTime);
        enabled = true;

        Text.text = Localization.Instance.GetText("Challenge");

        Success.enabled = succeed;
        Failed.enabled = !succeed;
        // The border takes the colour of whichever icon is shown.
        Border.color = (succeed) ? Success.color : Failed.color;
        Root.SetActive(true);
    }

    void Update()
    {
        if (_TW.IsOver)
        {
            Root.SetActive(false);
            enabled = false;
        }
    }
}
