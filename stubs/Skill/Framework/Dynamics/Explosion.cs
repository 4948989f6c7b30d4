// Stand-in for the framework's Skill.Framework.Dynamics.Explosion: on the first frame after it is
// enabled, hits every event hub within FalloffRadius (full Damage within Radius, falling to zero at
// FalloffRadius, measured horizontally; Health turns the hit into damage), shakes a camera that is
// near, and goes away after LifeTime.
using Skill.Framework.Managers;
using UnityEngine;

namespace Skill.Framework.Dynamics
{
    public class Explosion : MonoBehaviour
    {
        public float Damage = 100;
        public float Radius = 3;
        public float FalloffRadius = 6;
        public float Force = 5;
        public int DamageType;
        public string DamageTag = "Explosion";
        public float CameraShakeDuration = 0.5f;
        public float LifeTime = 3;

        private bool _Pending;
        private TimeWatch _LifeTW;

        protected virtual void OnEnable()
        {
            _Pending = true;
        }

        protected virtual void Update()
        {
            if (_Pending)
            {
                _Pending = false;
                ApplyExplosion();
                _LifeTW.Begin(LifeTime);
            }
            else if (_LifeTW.IsEnabledAndOver)
            {
                _LifeTW.End();
                Cache.Destroy(gameObject);
            }
        }

        protected virtual void ApplyExplosion()
        {
            Vector3 center = transform.position;
            float reach = Mathf.Max(Radius, FalloffRadius);
            foreach (var hub in FindObjectsOfType<EventManager>())
            {
                float distance = center.HorizontalDistance(hub.transform.position);
                if (distance > reach)
                {
                    continue;
                }
                float damage = distance <= Radius ? Damage : Damage * (1 - (distance - Radius) / (reach - Radius));
                Vector3 away = hub.transform.position - center;
                hub.RaiseHit(this, new HitEventArgs()
                {
                    Damage = damage, DamageType = DamageType, Tag = DamageTag,
                    Normal = (away.sqrMagnitude > 0 ? away.normalized : Vector3.up) * Force
                });
            }
            Camera camera = Camera.main;
            CameraShake shake = camera != null ? camera.GetComponent<CameraShake>() : null;
            if (shake != null && CameraShakeDuration > 0)
            {
                shake.Shake(CameraShakeDuration);
            }
        }
    }
}
