// Stand-in for the framework's Skill.Framework.CameraLimit: keeps an IsometricCamera inside a box
// (Min..Max, world space) while it follows its target.
using UnityEngine;

namespace Skill.Framework
{
    public class CameraLimit : MonoBehaviour
    {
        public Vector3 Min = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        public Vector3 Max = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

        public virtual void ApplyLimit(ref Vector3 cameraPosition, Vector3 preCameraPosition)
        {
            cameraPosition = Vector3.Max(Min, Vector3.Min(Max, cameraPosition));
        }
    }
}
