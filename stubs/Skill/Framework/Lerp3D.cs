// Replacement of the Skill framework's Lerp3D: a Vector3 moving from start to end over a game time.
using UnityEngine;

namespace Skill.Framework
{
    public struct Lerp3D
    {
        private Vector3 _Start, _End;
        private TimeWatch _TW;

        public bool IsEnabled { get { return _TW.IsEnabled; } }
        public bool IsOver { get { return _TW.IsOver; } }
        public float ElapsedTime { get { return _TW.ElapsedTime; } }
        public Vector3 Value { get { return _TW.IsEnabled ? _Start + (_End - _Start) * _TW.Percent : _End; } }

        public void Begin(Vector3 start, Vector3 end, float duration)
        {
            _Start = start;
            _End = end;
            _TW.Begin(duration);
        }

        public void End() { _End = Value; _TW.End(); }
    }
}
