// Stand-in for Unity's UnityEngine.Camera: a perspective projection against the Screen size from
// its transform and fieldOfView; nothing is drawn. main is the first enabled camera named
// "MainCamera" (there are no tags), else the first enabled camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public RenderTexture targetTexture;

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled) list.Add(c);
                return list.ToArray();
            }
        }

        public static Camera main
        {
            get
            {
                var all = allCameras;
                foreach (var c in all)
                    if (c.gameObject.name == "MainCamera") return c;
                // Unity gives null here, when no enabled camera is tagged MainCamera.
                return all.Length > 0 ? all[0] : null;
            }
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which renders the view into targetTexture or the
        /// screen.
        /// </summary>
        public void Render() { }

        public void SetReplacementShader(Shader shader, string replacementTag) { }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 f = transform.forward, r = transform.right, u = transform.up, d = position - transform.position;
            float z = Vector3.Dot(d, f), t = TanHalfFov(), w = Screen.width, h = Screen.height;
            return new Vector3(w / 2 * (1 + Vector3.Dot(d, r) * h / (z * t * w)), h / 2 * (1 + Vector3.Dot(d, u) / (z * t)), z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 f = transform.forward, r = transform.right, u = transform.up;
            float t = TanHalfFov(), w = Screen.width, h = Screen.height;
            var dir = f + r * ((position.x / w * 2 - 1) * t * w / h) + u * ((position.y / h * 2 - 1) * t);
            return new Ray(transform.position, dir.normalized);
        }

        float TanHalfFov() { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360); }
    }
}
