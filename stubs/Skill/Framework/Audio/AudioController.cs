// Replacement of the Skill framework's AudioController: a music player driven by named triggers
// (controller["Start"].Set()); "Start" plays its AudioSource at the music volume, "End" stops it, other
// triggers (e.g. "Low", "High") are kept as set or reset.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.Audio
{
    public class AudioController : MonoBehaviour
    {
        private readonly Dictionary<string, Trigger> _Triggers = new Dictionary<string, Trigger>();
        private AudioSource _Source;

        public Trigger this[string name]
        {
            get
            {
                Trigger t;
                if (!_Triggers.TryGetValue(name, out t)) _Triggers[name] = t = new Trigger();
                return t;
            }
        }

        void Update()
        {
            if (_Source == null) _Source = GetComponent<AudioSource>();
            if (_Source == null) return;
            if (this["Start"].Consume())
            {
                if (Global.Instance != null) _Source.volume = Global.Instance.Settings.Audio.MusicVolume;
                _Source.Play();
            }
            if (this["End"].Consume()) _Source.Stop();
        }

        public class Trigger
        {
            public bool IsSet { get; private set; }

            public void Set() { IsSet = true; }
            public void Reset() { IsSet = false; }

            internal bool Consume()
            {
                bool set = IsSet;
                IsSet = false;
                return set;
            }
        }
    }
}
