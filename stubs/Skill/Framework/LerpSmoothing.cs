// Replacement of the Skill framework's LerpSmoothing: Current follows Target at a given speed.
using UnityEngine;

namespace Skill.Framework
{
    public struct LerpSmoothing
    {
        public float Target;
        public float Current { get; private set; }

        public void Reset(float value) { Target = value; Current = value; }

        public void Update(float smoothing) { Update(smoothing, false); }

        public void Update(float smoothing, bool ignoreTimeScale)
        {
            float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            Current = Mathf.Lerp(Current, Target, Mathf.Clamp01(smoothing * dt));
        }
    }
}
