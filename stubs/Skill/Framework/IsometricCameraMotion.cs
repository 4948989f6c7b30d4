// Stand-in for the framework's Skill.Framework.IsometricCameraMotion: moves the IsometricCamera of
// its object to a new zoom and offset over a time (what the motion triggers ask for).
using UnityEngine;

namespace Skill.Framework
{
    public class IsometricCameraMotion : MonoBehaviour
    {
        private float _StartZoom, _EndZoom, _Time, _Length;
        private Vector3 _StartOffset, _EndOffset;
        private bool _Moving;

        public IsometricCamera Camera
        {
            get { return GetComponent<IsometricCamera>(); }
        }

        public void Move(float zoomIn, Vector3 customOffset, float time)
        {
            IsometricCamera camera = Camera;
            _StartZoom = camera.ZoomIn;
            _StartOffset = camera.CustomOffset;
            _EndZoom = zoomIn;
            _EndOffset = customOffset;
            _Time = 0;
            _Length = time;
            _Moving = true;
            if (time <= 0)
            {
                Step(0);
                camera.FastUpdate();
            }
        }

        void Update()
        {
            if (_Moving)
            {
                Step(Time.deltaTime);
            }
        }

        private void Step(float deltaTime)
        {
            _Time += deltaTime;
            float t = _Length > 0 ? Mathf.Clamp01(_Time / _Length) : 1;
            IsometricCamera camera = Camera;
            camera.ZoomIn = Mathf.Lerp(_StartZoom, _EndZoom, t);
            camera.CustomOffset = Vector3.Lerp(_StartOffset, _EndOffset, t);
            _Moving = t < 1;
        }
    }
}
