// Stand-in for Unity's UnityEngine.AudioListener: the global pause and volume; no sound.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1;
    }
}
