// Stand-in for the framework's Skill.Framework.Weapons.Mortar: a shell that, once fired, lands
// where it stands after FallTime, spawns its Explosion there and goes away (SoundLifeTime, keeping it
// while its fire sound plays, has no sound to wait for here).
using Skill.Framework.Managers;
using UnityEngine;

namespace Skill.Framework.Weapons
{
    public class Mortar : MonoBehaviour
    {
        public GameObject Explosion;
        public float FallTime = 1;
        public bool SoundLifeTime;

        private TimeWatch _FallTW;

        public void Fire()
        {
            _FallTW.Begin(FallTime);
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
                Cache.Destroy(gameObject);
            }
        }
    }
}
