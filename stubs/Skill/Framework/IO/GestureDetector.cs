// Stand-in for the framework's gesture detector base: sees the touches the InputManager is fed,
// higher Priority first; a detector that LockTouches keeps the touches it uses from the rest.
namespace Skill.Framework.IO
{
    public abstract class GestureDetector
    {
        public int Priority;
        public bool LockTouches = true;

        // True when the touch belongs to a gesture of this detector.
        internal abstract bool Process(TouchInfo touch);
    }
}
