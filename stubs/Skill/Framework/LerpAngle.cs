// Replacement of the Skill framework's LerpAngle: an angle in degrees moving the short way round.
using UnityEngine;

namespace Skill.Framework
{
    public struct LerpAngle
    {
        private float _Start, _End;
        private TimeWatch _TW;

        public float Value { get { return _TW.IsEnabled ? Mathf.LerpAngle(_Start, _End, _TW.Percent) : _End; } }

        public void Begin(float end, float duration, bool ignoreTimeScale) { Begin(Value, end, duration, ignoreTimeScale); }
        public void Begin(float start, float end, float duration) { Begin(start, end, duration, false); }

        private void Begin(float start, float end, float duration, bool ignoreTimeScale)
        {
            _Start = start;
            _End = end;
            _TW.Begin(duration, ignoreTimeScale);
        }
    }
}
