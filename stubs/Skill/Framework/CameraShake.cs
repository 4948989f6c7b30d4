// Stand-in for the framework's Skill.Framework.CameraShake: shakes its camera for a while (an
// explosion nearby asks for it) by a random offset applied after the camera moved.
using UnityEngine;

namespace Skill.Framework
{
    public class CameraShake : MonoBehaviour
    {
        public float Intensity = 0.2f;
        private TimeWatch _ShakeTW;
        private Vector3 _Offset, _Shaken;

        public bool IsShaking
        {
            get { return _ShakeTW.IsEnabledButNotOver; }
        }

        public void Shake(float duration)
        {
            _ShakeTW.Begin(duration);
        }

        public void StopShaking()
        {
            _ShakeTW.End();
        }

        void LateUpdate()
        {
            // Unless the camera moved itself this frame, the last offset is taken back first.
            Vector3 basePosition = transform.position == _Shaken ? _Shaken - _Offset : transform.position;
            _Offset = IsShaking ? Random.insideUnitSphere * Intensity * (1 - _ShakeTW.Percent) : Vector3.zero;
            transform.position = _Shaken = basePosition + _Offset;
        }
    }
}
