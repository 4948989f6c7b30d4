// Stand-in for Unity's UnityEngine.AudioSource: keeps its settings and play state; no sound.
// After Play or PlayOneShot it is playing until Stop, or until the clip's length has passed
// (a looping Play lasts until Stop).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        public float spatialBlend;

        bool _Playing;
        bool _Looping;
        float _End;

        public bool isPlaying
        {
            get { return _Playing && (_Looping || Time.realtimeSinceStartup < _End); }
        }

        public void Play()
        {
            _Playing = clip != null;
            _Looping = loop;
            _End = Time.realtimeSinceStartup + Length(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip == null) return;
            float end = Time.realtimeSinceStartup + Length(clip);
            if (!isPlaying) { _Looping = false; _End = end; }
            else if (end > _End) _End = end;
            _Playing = true;
        }

        public void Stop() { _Playing = false; }

        float Length(AudioClip c) { return c == null ? 0 : c.length / System.Math.Max(System.Math.Abs(pitch), 0.01f); }
    }
}
