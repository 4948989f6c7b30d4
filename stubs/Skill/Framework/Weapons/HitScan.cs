// Part of the Skill.Framework.Weapons replacement (no physics engine here): finds what a shot or a
// flying bullet reaches, the nearest living Health-bearing body along a line.
using UnityEngine;

namespace Skill.Framework.Weapons
{
    internal static class HitScan
    {
        // A body is taken as a vertical segment from its feet to this height.
        private const float BodyHeight = 1.8f;

        public static Health Find(Vector3 from, Vector3 to, float radius, GameObject ignore)
        {
            Health nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (var health in Object.FindObjectsOfType<Health>())
            {
                if (health.IsDead || (ignore != null && health.transform.IsChildOf(ignore.transform)))
                {
                    continue;
                }
                Vector3 feet = health.transform.position;
                float along;
                if (DistanceToBody(from, to, feet, out along) <= radius && along < nearestDistance)
                {
                    nearestDistance = along;
                    nearest = health;
                }
            }
            return nearest;
        }

        // Closest distance between segment from-to and the body's axis (sampled), and how far along
        // the segment that is.
        private static float DistanceToBody(Vector3 from, Vector3 to, Vector3 feet, out float along)
        {
            Vector3 line = to - from;
            float length = line.magnitude;
            Vector3 dir = length > 0 ? line / length : Vector3.zero;
            float best = float.MaxValue;
            along = 0;
            for (float h = 0.1f; h <= BodyHeight; h += 0.4f)
            {
                Vector3 point = feet + Vector3.up * h;
                float t = Mathf.Clamp(Vector3.Dot(point - from, dir), 0, length);
                float d = Vector3.Distance(from + dir * t, point);
                if (d < best)
                {
                    best = d;
                    along = t;
                }
            }
            return best;
        }

        // The hit goes to the body's event hub; its Health turns it into damage.
        public static void Hit(Health target, object sender, float damage, int damageType, string tag, Vector3 normal)
        {
            EventManager.Get(target.gameObject).RaiseHit(sender, new HitEventArgs()
            {
                Damage = damage, DamageType = damageType, Tag = tag, Normal = normal
            });
        }
    }
}
