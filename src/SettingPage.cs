/*
 * Edits the audio, input and quality settings held in Global.Instance.Settings through sliders,
 * toggles and an option box. Each control's listener writes straight into the settings object.
 * ReloadSettings copies stored values into the controls with _IgnoreChanges set, so those writes
 * are suppressed. Hiding the page applies render, bloom and quality changes, saves the settings
 * and runs ManualController.Check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Skill.Framework;
using Skill.Framework.Modules;
using UnityEngine.SceneManagement;

/// <summary>
/// Settings page
/// </summary>
public class SettingPage : MenuPage
{

    public Slider Music;
    public Slider Dialog;
    public Slider FX;
    public Toggle Vibration;
    public Toggle Bloom;
    public Toggle DynamicShadow;

    public Toggle GoogleAutoLogin;
    public Toggle ManulaController;


    public FaModernOptionBox Quality;
    public Slider ScreenQuality;
    /// <summary>
    /// True while ReloadSettings pushes stored values into the controls; Unity UI controls raise
    /// onValueChanged when their value is set from code, so every handler returns early during that
    /// time.
    /// </summary>
    bool _IgnoreChanges;

    protected override void Start()
    {
        base.Start();

        // Current values are loaded before the listeners are added. The guard still matters later,
        // when DefaultSettings reloads with the listeners attached.
        ReloadSettings();

        Music.onValueChanged.AddListener(OnMusicVolumeChanged);
        Dialog.onValueChanged.AddListener(OnDialogVolumeChanged);
        FX.onValueChanged.AddListener(OnFxVolumeChanged);
        Vibration.onValueChanged.AddListener(OnVibrationChanged);
        Bloom.onValueChanged.AddListener(OnBloomChanged);
        DynamicShadow.onValueChanged.AddListener(OnDynamicShadowChanged);
        // The cloud-save toggle is optional and is wired and loaded only when assigned.
        if (GoogleAutoLogin != null)
        {
            GoogleAutoLogin.onValueChanged.AddListener(OnGoogleAutoLoginChanged);
        }
        ManulaController.onValueChanged.AddListener(OnManulaControllerChanged);
        Quality.SelectionChanged += Quality_SelectionChanged;
        ScreenQuality.onValueChanged.AddListener(OnScreenQualityChanged);
    }

    void Quality_SelectionChanged(object sender, System.EventArgs e)
    {
        OnQualityChanged();
    }

    public override void Hide()
    {
        base.Hide();
        SaveChanges();
        ManualController.Check();
    }

    private void ReloadSettings()
    {
        _IgnoreChanges = true;
        Music.value = Global.Instance.Settings.Audio.MusicVolume;
        Dialog.value = Global.Instance.Settings.Audio.VoiceVolume;
        FX.value = Global.Instance.Settings.Audio.FxVolume;
        Vibration.isOn = Global.Instance.Settings.Input.Vibration;
        Bloom.isOn = Global.Instance.Settings.Quality.Bloom;
        DynamicShadow.isOn = Global.Instance.Settings.Quality.DynamicShadow;

        if (GoogleAutoLogin != null)
        {
            GoogleAutoLogin.isOn = Database.RequestCloudSave;
        }
        ManulaController.isOn = Global.Instance.Settings.Input.ToggleRun;

        // The quality index is clamped to 0..2, so a stored 3 selects index 2.
        Quality.SelectedIndex = Mathf.Clamp(Global.Instance.Settings.Quality.QualityLevel, 0, 2);
        ScreenQuality.value = Global.Instance.Settings.Quality.ScreenQuality;
        _IgnoreChanges = false;
    }

    /// <summary>
    /// Resets only audio and quality; input options and cloud save are kept, and nothing is saved
    /// until the page hides.
    /// </summary>
    public void DefaultSettings()
    {
        Global.Instance.Settings.SetDefaultAudioSettings();
        Global.Instance.Settings.SetDefaultQualitySettings();
        ReloadSettings();
    }

    private void SaveChanges()
    {
        if (ScreenQualityCamera.Instance != null)
        {
            // Render-target support is enabled for quality levels above 0, and ApplyChanges is
            // told whether the active scene is "MainMenu".
            ScreenQualityCamera.Instance.SupportsRenderTarget = Global.Instance.Settings.Quality.QualityLevel > 0;
            ScreenQualityCamera.Instance.Apply();
        }

        UpdateBloom();
        Global.Instance.Settings.Quality.ApplyChanges(SceneManager.GetActiveScene().name == "MainMenu");
        GlobalSettings.MyInstance.SaveSettings();
    }

    public void OnMusicVolumeChanged(float value)
    {
        if (_IgnoreChanges)
            return;
        Global.Instance.Settings.Audio.MusicVolume = value;
    }

    public void OnFxVolumeChanged(float value)
    {
        if (_IgnoreChanges)
            return;
        Global.Instance.Settings.Audio.FxVolume = value;
    }

    public void OnDialogVolumeChanged(float value)
    {
        if (_IgnoreChanges)
            return;
        Global.Instance.Settings.Audio.VoiceVolume = value;
    }

    public void OnScreenQualityChanged(float value)
    {
        if (_IgnoreChanges)
            return;
        Global.Instance.Settings.Quality.ScreenQuality = value;
    }

    public void OnVibrationChanged(bool value)
    {
        if (_IgnoreChanges)
            return;
        Global.Instance.Settings.Input.Vibration = value;
        // Turning vibration on triggers one vibration at once.
        if (value)
            Handheld.Vibrate();
    }

    public void OnBloomChanged(bool value)
    {
        if (_IgnoreChanges)
            return;

        Global.Instance.Settings.Quality.Bloom = value;
        // Bloom is also applied immediately, so the effect changes before the page closes.
        UpdateBloom();
    }

    public void OnDynamicShadowChanged(bool value)
    {
        if (_IgnoreChanges)
            return;

        Global.Instance.Settings.Quality.DynamicShadow = value;
    }

    public void OnManulaControllerChanged(bool value)
    {
        if (_IgnoreChanges)
            return;

        Global.Instance.Settings.Input.ToggleRun = value;
    }

    public void OnGoogleAutoLoginChanged(bool value)
    {
        if (_IgnoreChanges)
            return;

        Database.RequestCloudSave = value;
    }

    /// <summary>
    /// Toggles the BloomOptimized component on the main camera, only when there is a main camera
    /// and it has one.
    /// </summary>
    private void UpdateBloom()
    {
        if (Camera.main != null)
        {
            var bloom = Camera.main.GetComponent<BloomOptimized>();
            if (bloom != null)
            {
                bloom.enabled = Global.Instance.Settings.Quality.Bloom;
            }
        }
    }

    public void OnQualityChanged()
    {
        if (_IgnoreChanges)
            return;

        Global.Instance.Settings.Quality.QualityLevel = Mathf.Clamp(Quality.SelectedIndex, 0, 2);

        // Radial blur is enabled only at the highest level, 2.
        Global.Instance.Settings.Quality.RadialBlur = Global.Instance.Settings.Quality.QualityLevel == 2;
    }
}
