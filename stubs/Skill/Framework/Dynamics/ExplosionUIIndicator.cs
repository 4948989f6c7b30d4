// Stand-in for the framework's Skill.Framework.Dynamics.ExplosionUIIndicator: shows its Indicator
// (a marker of where something will explode) while the player is within Range, scaled by SizeFactor.
using UnityEngine;

namespace Skill.Framework.Dynamics
{
    public class ExplosionUIIndicator : MonoBehaviour
    {
        public GameObject Indicator;
        public float Range = 10;
        public float SizeFactor = 1;

        public virtual Vector3 PlayerPosition
        {
            get { return Camera.main != null ? Camera.main.transform.position : transform.position; }
        }

        protected virtual void Awake() { }

        protected virtual void OnEnable() { }

        protected virtual void Update()
        {
            if (Indicator == null)
            {
                return;
            }
            bool near = transform.position.HorizontalDistance(PlayerPosition) <= Range;
            if (Indicator.activeSelf != near)
            {
                Indicator.SetActive(near);
            }
            Indicator.transform.localScale = Vector3.one * SizeFactor;
        }
    }
}
