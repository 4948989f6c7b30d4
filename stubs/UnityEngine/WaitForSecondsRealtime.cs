// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime: a coroutine waits this long in unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float _Until;

        public WaitForSecondsRealtime(float time) { _Until = Time.realtimeSinceStartup + time; }

        public override bool keepWaiting => Time.realtimeSinceStartup < _Until;
    }
}
