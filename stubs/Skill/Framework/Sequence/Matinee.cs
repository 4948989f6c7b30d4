// Stand-in for the framework's Skill.Framework.Sequence.Matinee: a cutscene of EndTime seconds that
// plays from where it was sought to and stops at its end (no tracks are rebuilt).
using UnityEngine;

namespace Skill.Framework.Sequence
{
    public class Matinee : MonoBehaviour
    {
        public float EndTime = 1;

        public float CurrentTime { get; private set; }
        public bool IsPlaying { get; private set; }

        public void Seek(float time)
        {
            CurrentTime = Mathf.Clamp(time, 0, EndTime);
        }

        public void Play()
        {
            IsPlaying = true;
        }

        void Update()
        {
            if (IsPlaying)
            {
                CurrentTime = Mathf.Min(EndTime, CurrentTime + Time.deltaTime);
                IsPlaying = CurrentTime < EndTime;
            }
        }
    }
}
