// Stand-in for Unity's UnityEngine.AnimationEvent: a message sent by name to the animator's object
// when the state's time (in seconds) passes it.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }
}
