// Stand-in for the framework's PitchListener: keeps the pitch of its object's AudioSource with the
// game's time scale (slow motion lowers it).
using UnityEngine;

namespace Skill.Framework.Behaviors
{
    public class PitchListener : MonoBehaviour
    {
        public float MinPitch = 0.3f;
        private AudioSource _Audio;

        void Awake()
        {
            _Audio = GetComponent<AudioSource>();
        }

        void Update()
        {
            if (_Audio != null)
            {
                _Audio.pitch = Mathf.Clamp(Time.timeScale, MinPitch, 1);
            }
        }

        void OnDisable()
        {
            if (_Audio != null)
            {
                _Audio.pitch = 1;
            }
        }
    }
}
