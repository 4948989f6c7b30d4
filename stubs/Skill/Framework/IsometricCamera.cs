// Stand-in for the framework's Skill.Framework.IsometricCamera: a camera that follows Target from
// above at LookAngle (degrees down) and Distance minus ZoomIn, plus CustomOffset, easing position,
// zoom and offset by their dampings; a CameraLimit may bound where it goes.
using UnityEngine;

namespace Skill.Framework
{
    public class IsometricCamera : MonoBehaviour
    {
        public Transform Target;
        public CameraLimit Limit;
        public float Distance = 10;
        public float ZoomIn;
        public float LookAngle = 45;
        public float AroundAngle;
        public Vector3 CustomOffset;
        public float Damping = 2;
        public float ZoomDamping = 2;
        public float OffsetDamping = 2;

        private float _Zoom;
        private Vector3 _Offset;

        protected virtual void Start()
        {
            if (Limit == null)
            {
                Limit = GetComponent<CameraLimit>();
            }
            _Zoom = ZoomIn;
            _Offset = CustomOffset;
        }

        protected virtual void LateUpdate()
        {
            Follow(Time.deltaTime);
        }

        // Snaps to the place the camera is heading for.
        public void FastUpdate()
        {
            Follow(-1);
        }

        private void Follow(float deltaTime)
        {
            if (Target == null)
            {
                return;
            }
            bool snap = deltaTime < 0;
            _Zoom = snap ? ZoomIn : Mathf.Lerp(_Zoom, ZoomIn, Mathf.Clamp01(ZoomDamping * deltaTime));
            _Offset = snap ? CustomOffset : Vector3.Lerp(_Offset, CustomOffset, Mathf.Clamp01(OffsetDamping * deltaTime));

            Vector3 focus = Target.position + _Offset;
            Quaternion rotation = Quaternion.Euler(LookAngle, AroundAngle, 0);
            Vector3 position = focus - rotation * Vector3.forward * Mathf.Max(0.1f, Distance - _Zoom);
            Vector3 pre = transform.position;
            if (!snap)
            {
                position = Vector3.Lerp(pre, position, Mathf.Clamp01(Damping * deltaTime));
            }
            if (Limit != null)
            {
                Limit.ApplyLimit(ref position, pre);
            }
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}
