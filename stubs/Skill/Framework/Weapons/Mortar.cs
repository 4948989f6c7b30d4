// Stand-in for the framework's Skill.Framework.Weapons.Mortar: a shell that, once fired, lands
// where it stands after FallTime and spawns its Explosion there; it goes away then, or when its
// fire sound has ended if SoundLifeTime.
using Skill.Framework.Managers;
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class Mortar : MonoBehaviour
    {
        public GameObject Explosion;
        public float FallTime = 1;
        public AudioClip FireSound;
        public bool SoundLifeTime;

        private TimeWatch _FallTW;
        private TimeWatch _LifeTW;

        public void Fire()
        {
            _FallTW.Begin(FallTime);
            var audio = GetComponent<AudioSource>();
            if (audio != null && FireSound != null)
            {
                audio.PlayOneShot(FireSound);
            }
        }

        void Update()
        {
            if (_FallTW.IsEnabledAndOver)
            {
                _FallTW.End();
                if (Explosion != null)
                {
                    Cache.Spawn(Explosion, transform.position, Quaternion.identity, true);
                }
                float soundLeft = SoundLifeTime && FireSound != null ? Mathf.Max(0, FireSound.length - FallTime) : 0;
                _LifeTW.Begin(soundLeft);
            }
            else if (_LifeTW.IsEnabledAndOver)
            {
                _LifeTW.End();
                Cache.Destroy(gameObject);
            }
        }
    }
}
