// Stand-in for the framework's touch record that InputManager.GetTouches answers (its type name is
// not visible to the game).
using UnityEngine;

namespace Skill.Framework.IO
{
    public class TouchInfo
    {
        public int FingerId;
        public Vector2 Position;
        public TouchPhase Phase;
    }
}
