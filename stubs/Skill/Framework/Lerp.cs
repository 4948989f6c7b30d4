// Replacement of the Skill framework's Lerp: a float moving from a start to an end value over a time.
using UnityEngine;

namespace Skill.Framework
{
    public struct Lerp
    {
        private float _Start, _End;
        private TimeWatch _TW;

        public bool IsEnabled { get { return _TW.IsEnabled; } }
        public bool IsOver { get { return _TW.IsOver; } }
        public float Value { get { return _TW.IsEnabled ? Mathf.Lerp(_Start, _End, _TW.Percent) : _End; } }

        /// <summary> From the current Value to end. </summary>
        public void Begin(float end, float duration, bool ignoreTimeScale) { Begin(Value, end, duration, ignoreTimeScale); }

        public void Begin(float start, float end, float duration, bool ignoreTimeScale)
        {
            _Start = start;
            _End = end;
            _TW.Begin(duration, ignoreTimeScale);
        }

        /// <summary> Stops where it is. </summary>
        public void End() { _End = Value; _TW.End(); }
    }
}
