// Stand-in for the framework's Skill.Framework.Modules.ScreenQualityCamera: renders the game at a
// share of the screen's resolution (the quality setting) when render targets are supported, and
// converts points between the screen and that reduced render space.
using UnityEngine;

namespace Skill.Framework.Modules
{
    public class ScreenQualityCamera : MonoBehaviour
    {
        public static ScreenQualityCamera Instance { get; private set; }

        public bool SupportsRenderTarget = true;
        public float MinQuality = 0.5f;

        // Render size / screen size.
        public float Scale { get; private set; }

        void Awake()
        {
            Instance = this;
            Scale = 1;
        }

        void Start()
        {
            Apply();
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void Apply()
        {
            float quality = Global.Instance != null ? Global.Instance.Settings.Quality.ScreenQuality : 1;
            Scale = SupportsRenderTarget ? Mathf.Clamp(quality, MinQuality, 1) : 1;
        }

        // Screen point to the reduced render space (where the game camera's rays start).
        public Vector2 ToScreenSpace(Vector2 point)
        {
            return point * Scale;
        }

        // Render-space point back to the screen.
        public Vector2 ToCameraSpace(Vector2 point)
        {
            return point / Scale;
        }
    }
}
