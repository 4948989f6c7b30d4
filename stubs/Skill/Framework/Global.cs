// Replacement of the Skill framework's Global: the game-wide singleton (first instance wins, kept
// across scenes) holding the Settings, the pause flag, sound playing by category, slow motion and the
// IControllerManagers.
using System.Collections.Generic;
using UnityEngine;
using Skill.Framework.Audio;

namespace Skill.Framework
{
    public class Global : MonoBehaviour
    {
        private readonly List<IControllerManager> _Managers = new List<IControllerManager>();

        public static Global Instance { get; private set; }
        public static bool IsGamePaused { get; set; }

        public Settings Settings { get; private set; }

        protected virtual void Awake()
        {
            Settings = CreateSettings();
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (Instance != this) return;
            Instance = null;
            IsGamePaused = false;
        }

        protected virtual Settings CreateSettings() { return new Settings(); }

        public void LoadSettingsFromPlayerPrefs() { Settings.LoadFromPlayerPrefs(); }
        public void SaveSettingsToPlayerPrefs() { Settings.SaveToPlayerPrefs(); }

        /// <summary> Hands the manager every live Controller now, and later each one as it wakes or goes. </summary>
        public void Register(IControllerManager manager)
        {
            _Managers.Add(manager);
            foreach (var c in Controller.Alive.ToArray()) manager.Add(c);
        }

        internal static void ControllerChanged(Controller controller, bool added)
        {
            if (Instance == null) return;
            foreach (var m in Instance._Managers.ToArray())
            {
                if (added) m.Add(controller);
                else m.Remove(controller);
            }
        }

        /// <summary> Plays the clip once at the volume of its category. </summary>
        public void PlayOneShot(AudioSource source, AudioClip clip, SoundCategory category)
        {
            if (source != null && clip != null) source.PlayOneShot(clip, Settings.Audio.GetVolume(category));
        }

        public static void RaiseSlowMotion(object sender, SlowMotionInfo info)
        {
            if (SlowMotionController.Instance == null)
            {
                if (Instance == null) return;
                Instance.gameObject.AddComponent<SlowMotionController>();
            }
            SlowMotionController.Instance.Begin(info);
        }
    }
}
