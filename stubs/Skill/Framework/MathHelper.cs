// Replacement of the Skill framework's MathHelper: small vector helpers.
using UnityEngine;

namespace Skill.Framework
{
    public static class MathHelper
    {
        /// <summary> Angle of the direction around the Y axis in degrees (0 along +Z, 90 along +X). </summary>
        public static float HorizontalAngle(Vector3 direction)
        {
            return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        }

        public static float HorizontalDistance(this Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, z = a.z - b.z;
            return Mathf.Sqrt(x * x + z * z);
        }

        /// <summary> Normalizes v in place and returns its former length. </summary>
        public static float NormalizeAndMagnitude(ref Vector3 v)
        {
            float m = v.magnitude;
            if (m > 0) v = v / m;
            return m;
        }

        public static int GetLayerMask(params int[] layers)
        {
            int mask = 0;
            foreach (int l in layers) mask |= 1 << l;
            return mask;
        }

        public static float DistanceToLine(Ray ray, Vector3 point)
        {
            Vector3 d = ray.direction.normalized, v = point - ray.origin;
            float t = v.x * d.x + v.y * d.y + v.z * d.z;
            return (v - d * t).magnitude;
        }

        public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 eulerAngles)
        {
            return Quaternion.Euler(eulerAngles) * (point - pivot) + pivot;
        }
    }
}
