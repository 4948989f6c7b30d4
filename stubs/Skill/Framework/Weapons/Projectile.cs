// Stand-in for the framework's projectile settings of a Weapon (Weapon.SelectedProjectile; the
// type's name is not visible to the game): clip, fire rate, damage and the bullet prefab (none:
// shots hit at once).
using System;
using UnityEngine;

namespace Skill.Framework.Weapons
{
    [Serializable]
    public class Projectile
    {
        public GameObject Prefab;
        public Transform SpawnPoint;
        public int ClipSize = 30;
        public int ClipAmmo = 30;
        public bool InfinitClip;         // rounds are not counted: every reload refills the clip
        public float FireInterval = 0.1f;
        public float ReloadTime = 1;
        public float InstantHitDamage = 10;
        public float HitRadius = 0.6f;   // how far from the shot line a body is still hit
        public float Range = 100;
        public AudioClip ReloadSound;

        public Vector3 SpawnPosition { get; internal set; }
    }
}
