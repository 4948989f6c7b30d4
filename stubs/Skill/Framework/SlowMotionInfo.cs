// Replacement of the Skill framework's SlowMotionInfo: a slow-motion request.
namespace Skill.Framework
{
    public class SlowMotionInfo
    {
        /// <summary> Length of the slow motion in game time. </summary>
        public float Duration;
        /// <summary> Real seconds the game stands still before the slow motion. </summary>
        public float Freez;
        /// <summary> Audio pitch while slow. </summary>
        public float Pitch = 1;
        public float TimeScale = 0.5f;
    }
}
