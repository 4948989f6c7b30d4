// Replacement of the Skill framework's TimeWatch: a timer over game time (scaled) or real time.
// A watch never begun or ended counts as over.
using UnityEngine;

namespace Skill.Framework
{
    public struct TimeWatch
    {
        private float _StartTime;
        private float _Length;
        private bool _Enabled;
        private bool _IgnoreTimeScale;

        private float Now { get { return _IgnoreTimeScale ? Time.unscaledTime : Time.time; } }

        public bool IsEnabled { get { return _Enabled; } }
        public bool IsOver { get { return !_Enabled || Now >= _StartTime + _Length; } }
        public bool IsEnabledAndOver { get { return _Enabled && IsOver; } }
        public bool IsEnabledButNotOver { get { return _Enabled && !IsOver; } }
        public float Length { get { return _Length; } }
        public float ElapsedTime { get { return _Enabled ? Mathf.Min(Now - _StartTime, _Length) : 0; } }
        public float TimeLeft { get { return _Enabled ? Mathf.Max(0, _StartTime + _Length - Now) : 0; } }
        /// <summary> Elapsed fraction of the length, 0 to 1. </summary>
        public float Percent { get { return !_Enabled || _Length <= 0 ? 1 : Mathf.Clamp01((Now - _StartTime) / _Length); } }

        public void Begin(float length) { Begin(length, false); }

        public void Begin(float length, bool ignoreTimeScale)
        {
            _IgnoreTimeScale = ignoreTimeScale;
            _StartTime = Now;
            _Length = length;
            _Enabled = true;
        }

        public void End() { _Enabled = false; }
    }
}
