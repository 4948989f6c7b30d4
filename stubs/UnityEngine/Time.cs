// Stand-in for Unity's UnityEngine.Time: the clock of the frame loop (EngineHost.Frame); scaled time
// advances by deltaTime * timeScale, unscaled and real time by deltaTime.
namespace UnityEngine
{
    /// <summary>
    /// A frame-stepped clock: each Advance adds one delta, so realtimeSinceStartup equals
    /// unscaledTime here, whereas Unity's follows the wall clock.
    /// </summary>
    public static class Time
    {
        static float _LevelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => time - _LevelLoadTime;

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
            unscaledTime += delta;
        }

        internal static void LevelLoaded() { _LevelLoadTime = time; }

        internal static void Clear()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = _LevelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
