// Stand-in for Unity's UnityEngine.WaitForSeconds: a coroutine waits this long in scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _Seconds;

        public WaitForSeconds(float seconds) { _Seconds = seconds; }
    }
}
