// Stand-in for the framework's Skill.Framework.Sequence.Matinee: a cutscene of EndTime seconds. Its
// tracks are not rebuilt, so Seek and Play have nothing to move; the game times the cutscene itself.
using UnityEngine;

namespace Skill.Framework.Sequence
{
    public class Matinee : MonoBehaviour
    {
        public float EndTime = 1;

        public void Seek(float time) { }

        public void Play() { }
    }
}
