/*
 * Game-wide Global subclass that registers an ActorManager, loads saved settings and applies
 * quality, but only in the object that became Instance. A nested Settings subclass supplies the
 * game's default values. Tutorial progress and the player name are read from PlayerPrefs, and each
 * set saves at once. Static flags hold session state shared by any code that reads them.
 */
using Skill.Framework;
using UnityEngine;

public class GlobalSettings : Global
{
    private const string ViewTutorialId = "VIEWTUTORIALS";
    private const string NameId = "SAVEDNAME";

    private ActorManager _ActorManager;

    public int ViewTutorial
    {
        get
        {
            // Returns 0 until a value has been saved.
            if (PlayerPrefs.HasKey(ViewTutorialId))
                return PlayerPrefs.GetInt(ViewTutorialId);
            else
                return 0;
        }
        set
        {
            PlayerPrefs.SetInt(ViewTutorialId, value);
            PlayerPrefs.Save();
        }
    }

    public string SavedName
    {
        get
        {
            if (PlayerPrefs.HasKey(NameId))
                return PlayerPrefs.GetString(NameId);
            else
                return Localization.Instance.GetText("User", 0);
        }
        set
        {
            // Null is saved as empty, so a later get returns empty rather than the default.
            if (value == null)
                value = string.Empty;
            PlayerPrefs.SetString(NameId, value);
            PlayerPrefs.Save();
        }
    }

    public int BundleVersion = 24;

    public static bool FirstMenu { get; set; }
    public static bool Endless { get; set; }
    public static bool HardDifficulty { get; set; }
    public static bool IsWin { get; set; }
    public static bool GunLight { get; set; }

    public static GlobalSettings MyInstance
    {
        get
        {
            return (GlobalSettings)Instance;
        }
    }
    
    protected override void Awake()
    {
        base.Awake();

        // base.Awake settles which object is Instance, and a duplicate skips this setup.
        if (Instance == this)
        {
            _ActorManager = new ActorManager();
            Register(_ActorManager);
            LoadSettingsFromPlayerPrefs();
            Settings.Quality.ApplyChanges(true);
        }
    }

    public void SaveSettings()
    {
        // Writes only when something changed, but marks the settings clean either way.
        if (Settings.IsDirty)
            SaveSettingsToPlayerPrefs();
        Settings.SetAsClean();
    }

    class MySettings : Settings
    {
        public override void SetDefaultQualitySettings()
        {
            base.SetDefaultQualitySettings();

            Quality.QualityLevel = 1;
            Quality.ScreenQuality = 1;
            Quality.DynamicShadow = true;
            Quality.Bloom = false;
        }

        public override void SetDefaultAudioSettings()
        {
            base.SetDefaultAudioSettings();
            Audio.MusicVolume = 0.8f;
            Audio.FxVolume = 0.7f;
            Audio.VoiceVolume = 1f;
            Input.Vibration = true;
        }
    }

    /// <summary>
    /// Overriding the factory makes MySettings, with the defaults above, the settings type.
    /// </summary>
    protected override Settings CreateSettings()
    {
        return new MySettings();
    }
}
