// Replacement of the Skill framework's LerpSmoothing3D: a Vector3 Current following Target.
using UnityEngine;

namespace Skill.Framework
{
    public struct LerpSmoothing3D
    {
        public Vector3 Target;
        public Vector3 Current { get; private set; }

        public void Reset(Vector3 value) { Target = value; Current = value; }

        public void Update(float smoothing)
        {
            float t = Mathf.Clamp01(smoothing * Time.deltaTime);
            Current = Current + (Target - Current) * t;
        }
    }
}
