// Stand-in for Unity's UnityEngine.AudioClip: a silent clip of a given length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] int _Samples;
        [SerializeField] int _Channels = 1;
        [SerializeField] int _Frequency = 44100;

        public float length { get { return _Frequency > 0 ? (float)_Samples / _Frequency : 0; } }
        public int samples { get { return _Samples; } }
        public int channels { get { return _Channels; } }
        public int frequency { get { return _Frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, _Samples = lengthSamples, _Channels = channels, _Frequency = frequency };
        }
    }
}
