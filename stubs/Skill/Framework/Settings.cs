// Replacement of the Skill framework's Settings: quality, audio and input options with defaults, a
// dirty flag and PlayerPrefs storage.
using UnityEngine;

namespace Skill.Framework
{
    public class Settings
    {
        public QualityOptions Quality { get; private set; }
        public AudioOptions Audio { get; private set; }
        public InputOptions Input { get; private set; }
        internal bool Dirty;

        public bool IsDirty { get { return Dirty; } }

        public Settings()
        {
            Quality = new QualityOptions(this);
            Audio = new AudioOptions(this);
            Input = new InputOptions(this);
            SetDefaultQualitySettings();
            SetDefaultAudioSettings();
            SetAsClean();
        }

        public void SetAsClean() { Dirty = false; }

        public virtual void SetDefaultQualitySettings()
        {
            Quality.QualityLevel = 2;
            Quality.ScreenQuality = 1;
            Quality.DynamicShadow = true;
            Quality.Bloom = true;
            Quality.RadialBlur = true;
        }

        public virtual void SetDefaultAudioSettings()
        {
            Audio.MusicVolume = Audio.FxVolume = Audio.VoiceVolume = 1;
            Input.Vibration = true;
            Input.ToggleRun = false;
        }

        public void SaveToPlayerPrefs()
        {
            PlayerPrefs.SetInt("Settings.QualityLevel", Quality.QualityLevel);
            PlayerPrefs.SetFloat("Settings.ScreenQuality", Quality.ScreenQuality);
            PlayerPrefs.SetInt("Settings.DynamicShadow", Quality.DynamicShadow ? 1 : 0);
            PlayerPrefs.SetInt("Settings.Bloom", Quality.Bloom ? 1 : 0);
            PlayerPrefs.SetInt("Settings.RadialBlur", Quality.RadialBlur ? 1 : 0);
            PlayerPrefs.SetFloat("Settings.MusicVolume", Audio.MusicVolume);
            PlayerPrefs.SetFloat("Settings.FxVolume", Audio.FxVolume);
            PlayerPrefs.SetFloat("Settings.VoiceVolume", Audio.VoiceVolume);
            PlayerPrefs.SetInt("Settings.Vibration", Input.Vibration ? 1 : 0);
            PlayerPrefs.SetInt("Settings.ToggleRun", Input.ToggleRun ? 1 : 0);
            PlayerPrefs.Save();
            SetAsClean();
        }

        /// <summary> Values missing from the prefs keep their current value. </summary>
        public void LoadFromPlayerPrefs()
        {
            Quality.QualityLevel = PlayerPrefs.GetInt("Settings.QualityLevel", Quality.QualityLevel);
            Quality.ScreenQuality = PlayerPrefs.GetFloat("Settings.ScreenQuality", Quality.ScreenQuality);
            Quality.DynamicShadow = PlayerPrefs.GetInt("Settings.DynamicShadow", Quality.DynamicShadow ? 1 : 0) != 0;
            Quality.Bloom = PlayerPrefs.GetInt("Settings.Bloom", Quality.Bloom ? 1 : 0) != 0;
            Quality.RadialBlur = PlayerPrefs.GetInt("Settings.RadialBlur", Quality.RadialBlur ? 1 : 0) != 0;
            Audio.MusicVolume = PlayerPrefs.GetFloat("Settings.MusicVolume", Audio.MusicVolume);
            Audio.FxVolume = PlayerPrefs.GetFloat("Settings.FxVolume", Audio.FxVolume);
            Audio.VoiceVolume = PlayerPrefs.GetFloat("Settings.VoiceVolume", Audio.VoiceVolume);
            Input.Vibration = PlayerPrefs.GetInt("Settings.Vibration", Input.Vibration ? 1 : 0) != 0;
            Input.ToggleRun = PlayerPrefs.GetInt("Settings.ToggleRun", Input.ToggleRun ? 1 : 0) != 0;
            SetAsClean();
        }

        public abstract class Options
        {
            private readonly Settings _Owner;
            protected Options(Settings owner) { _Owner = owner; }

            protected void Set<T>(ref T field, T value)
            {
                if (Equals(field, value)) return;
                field = value;
                _Owner.Dirty = true;
            }
        }

        public class QualityOptions : Options
        {
            private int _QualityLevel;
            private float _ScreenQuality;
            private bool _DynamicShadow, _Bloom, _RadialBlur;

            public QualityOptions(Settings owner) : base(owner) { }

            public int QualityLevel { get { return _QualityLevel; } set { Set(ref _QualityLevel, value); } }
            public float ScreenQuality { get { return _ScreenQuality; } set { Set(ref _ScreenQuality, value); } }
            public bool DynamicShadow { get { return _DynamicShadow; } set { Set(ref _DynamicShadow, value); } }
            public bool Bloom { get { return _Bloom; } set { Set(ref _Bloom, value); } }
            public bool RadialBlur { get { return _RadialBlur; } set { Set(ref _RadialBlur, value); } }

            /// <summary> Applies the quality level to the engine. </summary>
            public void ApplyChanges(bool applyExpensiveChanges)
            {
                QualitySettings.SetQualityLevel(_QualityLevel, applyExpensiveChanges);
            }
        }

        public class AudioOptions : Options
        {
            private float _MusicVolume, _FxVolume, _VoiceVolume;

            public AudioOptions(Settings owner) : base(owner) { }

            public float MusicVolume { get { return _MusicVolume; } set { Set(ref _MusicVolume, value); } }
            public float FxVolume { get { return _FxVolume; } set { Set(ref _FxVolume, value); } }
            public float VoiceVolume { get { return _VoiceVolume; } set { Set(ref _VoiceVolume, value); } }

            public float GetVolume(Skill.Framework.Audio.SoundCategory category)
            {
                switch (category)
                {
                    case Skill.Framework.Audio.SoundCategory.Music: return _MusicVolume;
                    case Skill.Framework.Audio.SoundCategory.Voice: return _VoiceVolume;
                    default: return _FxVolume;
                }
            }
        }

        public class InputOptions : Options
        {
            private bool _Vibration, _ToggleRun;

            public InputOptions(Settings owner) : base(owner) { }

            public bool Vibration { get { return _Vibration; } set { Set(ref _Vibration, value); } }
            public bool ToggleRun { get { return _ToggleRun; } set { Set(ref _ToggleRun, value); } }
        }
    }
}
