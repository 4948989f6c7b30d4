// Stand-in for the framework's Skill.Framework.Triggers.IsometricCameraMotionTrigger: asks the
// camera's IsometricCameraMotion to move to ZoomIn and CustomOffset over MotionTime.
using UnityEngine;

namespace Skill.Framework.Triggers
{
    public class IsometricCameraMotionTrigger : MonoBehaviour
    {
        public IsometricCameraMotion Motion;
        public float MotionTime = 1;
        public float ZoomIn;
        public Vector3 CustomOffset;

        void Awake()
        {
            if (Motion == null && UnityEngine.Camera.main != null)
            {
                Motion = UnityEngine.Camera.main.GetComponent<IsometricCameraMotion>();
            }
        }

        public void Apply()
        {
            Apply(false);
        }

        // fast: at once instead of over MotionTime.
        public void Apply(bool fast)
        {
            if (Motion != null)
            {
                Motion.Move(ZoomIn, CustomOffset, fast ? 0 : MotionTime);
            }
        }
    }
}
