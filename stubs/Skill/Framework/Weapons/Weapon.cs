// Stand-in for the framework's Skill.Framework.Weapons.Weapon: fires the selected projectile at
// Target every FireInterval while firing (Automatic > 0: that many shots per StartFire, else until
// StopFire or an empty clip); a shot without a bullet prefab hits at once the nearest body on the
// line to Target, else a Bullet is sent there. RequestReload refills the clip after ReloadTime.
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class Weapon : MonoBehaviour
    {
        public Projectile SelectedProjectile = new Projectile();
        public int Automatic;
        public bool AutoUpdateSpawnPosition = true;
        public bool ThrowCurveProjectilesOnTarget;

        private int _ShotsLeft;
        private float _NextShotTime = float.MinValue;
        private TimeWatch _ReloadTW;

        public Vector3? Target { get; set; }
        public bool IsFiring { get; private set; }
        public bool IsReloading { get; private set; }

        // Who carries the weapon: its shots never hit it.
        public GameObject Owner
        {
            get
            {
                var item = GetComponent<InventoryItem>();
                return item != null && item.Inventory != null ? item.Inventory.gameObject : transform.root.gameObject;
            }
        }

        void Awake()
        {
            UpdateSpawnPosition();
        }

        public void StartFire()
        {
            if (IsReloading)
            {
                return;
            }
            IsFiring = true;
            _ShotsLeft = Automatic;
            TryShoot();
        }

        public void StopFire()
        {
            IsFiring = false;
        }

        public void RequestReload()
        {
            Projectile p = SelectedProjectile;
            if (IsReloading || p.ClipAmmo >= p.ClipSize)
            {
                return;
            }
            StopFire();
            IsReloading = true;
            _ReloadTW.Begin(p.ReloadTime);
        }

        public void UpdateSpawnPosition()
        {
            Projectile p = SelectedProjectile;
            p.SpawnPosition = p.SpawnPoint != null ? p.SpawnPoint.position : transform.position;
        }

        void Update()
        {
            if (AutoUpdateSpawnPosition)
            {
                UpdateSpawnPosition();
            }
            if (IsReloading && _ReloadTW.IsOver)
            {
                IsReloading = false;
                SelectedProjectile.ClipAmmo = SelectedProjectile.ClipSize;
            }
            if (IsFiring)
            {
                TryShoot();
            }
        }

        private void TryShoot()
        {
            Projectile p = SelectedProjectile;
            if (Time.time < _NextShotTime)
            {
                return;
            }
            if (p.ClipAmmo <= 0 || !Target.HasValue)
            {
                IsFiring = p.ClipAmmo > 0 && IsFiring;
                return;
            }
            p.ClipAmmo--;
            _NextShotTime = Time.time + p.FireInterval;
            Shoot(p, Target.Value);
            if (_ShotsLeft > 0 && --_ShotsLeft == 0)
            {
                IsFiring = false;
            }
        }

        private void Shoot(Projectile p, Vector3 target)
        {
            Vector3 from = p.SpawnPosition;
            if (p.Prefab != null)
            {
                Vector3 dir = target - from;
                var obj = (GameObject)Instantiate(p.Prefab, from, dir.sqrMagnitude > 0 ? Quaternion.LookRotation(dir) : transform.rotation);
                Bullet bullet = obj.GetComponent<Bullet>();
                if (bullet != null)
                {
                    bullet.Shooter = Owner;
                    bullet.Damage = p.InstantHitDamage;
                    // Thrown on target: the bullet lands there; else it flies on along the line.
                    bullet.Target = ThrowCurveProjectilesOnTarget ? target : from + dir.normalized * p.Range;
                    bullet.StartJourney();
                }
                return;
            }
            // The shot reaches a little past the aim point, so a body standing at Target is hit.
            Vector3 end = target + (target - from).normalized * p.HitRadius;
            Health hit = HitScan.Find(from, end, p.HitRadius, Owner);
            if (hit != null)
            {
                HitScan.Hit(hit, this, p.InstantHitDamage, 0, "Bullet", (target - from).normalized);
            }
        }
    }
}
