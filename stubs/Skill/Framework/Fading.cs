// Replacement of the Skill framework's Fading: an Alpha that moves to 1 over FadeOutTime and to 0 over
// FadeInTime (game time); others (FadingImage, lights) show it.
using UnityEngine;

namespace Skill.Framework
{
    public class Fading : MonoBehaviour
    {
        public float FadeInTime = 1;
        public float FadeOutTime = 1;
        public float Alpha = 1;

        private float _Target = -1;
        private bool _Pulse;

        /// <summary> A pulse: up to 1, then back to 0. </summary>
        public void Fade()
        {
            _Target = 1;
            _Pulse = true;
        }

        /// <summary> To 1; with reset from 0. </summary>
        public void FadeToOne(bool reset)
        {
            if (reset) Alpha = 0;
            FadeTo(1);
        }

        /// <summary> To 0; with reset from 1. </summary>
        public void FadeToZero(bool reset)
        {
            if (reset) Alpha = 1;
            FadeTo(0);
        }

        public void FadeTo(float alpha)
        {
            _Target = Mathf.Clamp01(alpha);
            _Pulse = false;
        }

        void Update()
        {
            if (_Target < 0) return;
            float time = _Target > Alpha ? FadeOutTime : FadeInTime;
            Alpha = time > 0 ? Mathf.MoveTowards(Alpha, _Target, Time.deltaTime / time) : _Target;
            if (Alpha != _Target) return;
            if (_Pulse) FadeTo(0);
            else _Target = -1;
        }
    }
}
