// Stand-in for Unity's UnityEngine.Handheld: no device. Vibrations are counted (stand-in only:
// VibrateCount); no movie plays.
namespace UnityEngine
{
    public static class Handheld
    {
        public static int VibrateCount { get; private set; }

        public static void Vibrate() { VibrateCount++; }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            return false;
        }
    }
}
