/*
 * Shows a note for Duration seconds through the static Show, which uses the last SaveNote to wake.
 * Update hides the content and disables the component when the timer ends.
 */
using Skill.Framework;
using UnityEngine;

public class SaveNote : MonoBehaviour
{
    static SaveNote _Instance;

    public GameObject Content;

    public float Duration = 2;

    TimeWatch _TW;

    void Awake()
    {
        _Instance = this;
    }

    void OnDestroy()
    {
        // Only the registered instance clears the reference, so a newer one survives an older
        // one's destruction.
        if (_Instance == this)
        {
            _Instance = null;
        }
    }

    void Update()
    {
        if (_TW.IsEnabled)
        {
            if (_TW.IsOver)
            {
                _TW.End();

                enabled = false;
                Content.SetActive(false);
            }
        }
        else
        {
            enabled = false;
        }
    }

    public static void Show()
    {
        if (_Instance != null)
        {
            _Instance.Content.SetActive(true);
            _Instance.enabled = true;
            _Instance._TW.Begin(_Instance.Duration, false);
        }
    }

}
