// Stand-in for Unity's UnityEngine.AudioClip: a silent clip of a given length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float _Length;

        public float length { get { return _Length; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, _Length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }
}
