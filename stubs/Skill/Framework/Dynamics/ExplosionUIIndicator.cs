// Stand-in for the framework's Skill.Framework.Dynamics.ExplosionUIIndicator: the base of a marker of
// where something will explode, sized by SizeFactor and facing PlayerPosition. No marker image is
// built here, so the base has nothing to show.
using UnityEngine;

namespace Skill.Framework.Dynamics
{
    public class ExplosionUIIndicator : MonoBehaviour
    {
        public float SizeFactor = 1;

        public virtual Vector3 PlayerPosition
        {
            get { return Camera.main != null ? Camera.main.transform.position : transform.position; }
        }

        protected virtual void Awake() { }

        protected virtual void OnEnable() { }

        protected virtual void Update() { }
    }
}
