// Stand-in for the framework's Skill.Framework.Weapons.Bullet: flies from where it was fired to
// Target at Speed (a subclass may move it itself); the first living body it passes, if accepted,
// takes its Damage and it explodes; reaching Target counts as a collision too; at the end of
// LifeTime it explodes where it is. Explosions[0] (or GetExplosion's answer) is spawned there; the
// bullet then goes back to the Cache (destroyed if it did not come from it).
using Skill.Framework.Managers;
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class Bullet : StaticBehaviour
    {
        public GameObject[] Explosions;
        public float Speed = 20;
        public float LifeTime = 5;
        public float HitRadius = 0.5f;
        public float Damage;
        public int DamageType;
        public string DamageTag = "Bullet";
        public GameObject Shooter;

        private TimeWatch _LifeTW;
        private bool _Flying;
        private Vector3 _LastPosition;

        public Vector3? Target { get; set; }
        public Collider Collider { get; private set; }

        protected override void GetReferences()
        {
            base.GetReferences();
            Collider = GetComponent<Collider>();
        }

        public virtual void StartJourney()
        {
            if (!Target.HasValue)
            {
                Target = transform.position + transform.forward * Speed * LifeTime;
            }
            _LastPosition = transform.position;
            _LifeTW.Begin(LifeTime);
            _Flying = true;
        }

        protected virtual bool IsCollisionAccepted(Collider other)
        {
            return true;
        }

        protected virtual bool IsCollisionAccepted(Collision collision)
        {
            return true;
        }

        protected virtual GameObject GetExplosion(Collider collider)
        {
            return Explosions != null && Explosions.Length > 0 ? Explosions[0] : null;
        }

        protected virtual void Update()
        {
            if (!_Flying || Global.IsGamePaused)
            {
                return;
            }
            Vector3 position = transform.position;
            // Moved by the bullet itself unless a subclass moved it this frame.
            if (position == _LastPosition)
            {
                position = Vector3.MoveTowards(position, Target.Value, Speed * Time.deltaTime);
                transform.position = position;
            }
            Health hit = HitScan.Find(_LastPosition, position, HitRadius, Shooter);
            _LastPosition = position;
            if (hit != null && IsCollisionAccepted(hit.GetComponent<Collider>()))
            {
                HitScan.Hit(hit, this, Damage, DamageType, DamageTag, (position - hit.transform.position).normalized);
                Explode(hit.GetComponent<Collider>());
            }
            else if (position == Target.Value && IsCollisionAccepted((Collider)null))
            {
                Explode(null);
            }
            else if (_LifeTW.IsOver)
            {
                Explode(null);
            }
        }

        private void Explode(Collider collider)
        {
            _Flying = false;
            _LifeTW.End();
            GameObject explosion = GetExplosion(collider);
            if (explosion != null)
            {
                Cache.Spawn(explosion, transform.position, Quaternion.identity, true);
            }
            Cache.Destroy(gameObject);
        }
    }
}
