/*
 * Switches main-menu lighting between scene and character modes through a Fading alpha. The
 * character modes turn on the spot light and projector and fade to full or to LockLightFactor. For
 * the next 2 seconds, Update copies the alpha into the sun intensity and the projector colour.
 * SceneMode sets the sun to full, turns the spot items off and stops the copying.
 */
using Skill.Framework;
using UnityEngine;

public class MainMenuLighting : MonoBehaviour 
{
    public static MainMenuLighting Instance { get; private set; }

    public Light SunLight;
    public Light SpotLight;
    public Projector SpotProjector;
    public float LockLightFactor = 0.2f;
    Fading _Fading;
    TimeWatch _UpdateFadingTW;

    void Awake()
    {
        Instance = this;

        _Fading = GetComponent<Fading>();
        // Alpha starts at 1, matching full brightness before any mode is chosen.
        _Fading.Alpha = 1f;
    }

    public void SceneMode()
    {
        if (SunLight != null)
        {
            SunLight.intensity = 1f;
        }

        if (SpotLight != null)
        {
            SpotLight.enabled = false;
        }

        if (SpotProjector != null)
        {
            SpotProjector.enabled = false;
        }

        _Fading.FadeToOne(false);
        _UpdateFadingTW.End();
    }

    public void CharacterModeUnlock()
    {
        if (SpotLight != null)
        {
            SpotLight.enabled = true;
        }

        if (SpotProjector != null)
        {
            SpotProjector.enabled = true;
        }

        _UpdateFadingTW.Begin(2f);
        _Fading.FadeToOne(false);
    }

    public void CharacterModeLock()
    {
        if (SpotLight != null)
        {
            SpotLight.enabled = true;
        }

        if (SpotProjector != null)
        {
            SpotProjector.enabled = true;
        }

        _UpdateFadingTW.Begin(2f);
        _Fading.FadeTo(LockLightFactor);
    }

    void Update()
    {
        if (_UpdateFadingTW.IsEnabled)
        {
            if (_UpdateFadingTW.IsOver)
            {
                // The timer ends before the copy below, so the last frame still applies the
                // current alpha.
                _UpdateFadingTW.End();
            }

            if (SunLight != null)
            {
                SunLight.intensity = _Fading.Alpha;
            }

            if (SpotProjector != null)
            {
                // The alpha is used as a grey level for the tint; the tint's own alpha stays 1.
                Color c = new Color(_Fading.Alpha, _Fading.Alpha, _Fading.Alpha, 1);
                SpotProjector.material.color = c;
            }
        }
    }
}
