// Stand-in for the framework's Skill.Framework.Triggers.IsometricCameraTrigger: sets the look and
// damping parameters of an IsometricCamera.
using UnityEngine;

namespace Skill.Framework.Triggers
{
    public class IsometricCameraTrigger : MonoBehaviour
    {
        public IsometricCamera Camera;
        public float LookAngle = 45;
        public float AroundAngle;
        public float Distance = 10;
        public float Damping = 2;
        public float ZoomDamping = 2;
        public float OffsetDamping = 2;

        void Awake()
        {
            if (Camera == null && UnityEngine.Camera.main != null)
            {
                Camera = UnityEngine.Camera.main.GetComponent<IsometricCamera>();
            }
        }

        public void Apply()
        {
            if (Camera != null)
            {
                Camera.LookAngle = LookAngle;
                Camera.AroundAngle = AroundAngle;
                Camera.Distance = Distance;
                Camera.Damping = Damping;
                Camera.ZoomDamping = ZoomDamping;
                Camera.OffsetDamping = OffsetDamping;
            }
        }
    }
}
