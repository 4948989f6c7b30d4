/*
 * Popup that shows a message and hides itself after Duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class InfoDialog : MonoBehaviour
{
    public float Duration = 1;

    public Text Text;

    private TimeWatch _ShowTW;

    public void Show(string text)
    {
        // Each call restarts the timer, so a new message gets the full Duration; empty text keeps
        // the previous message.
        _ShowTW.Begin(Duration);

        if (Text != null && !string.IsNullOrEmpty(text))
            Text.text = text;

        gameObject.SetActive(true);
    }

    void Update()
    {
        if (_ShowTW.IsEnabledAndOver)
        {
            gameObject.SetActive(false);
            _ShowTW.End();
        }
    }
}
