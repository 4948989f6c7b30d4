// Stand-in for Unity's UnityEngine.AudioListener: the global pause; no sound.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
