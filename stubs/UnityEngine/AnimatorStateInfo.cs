// Stand-in for Unity's UnityEngine.AnimatorStateInfo: the state a layer of an Animator is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly int _FullPathHash;
        readonly float _NormalizedTime;

        public AnimatorStateInfo(int fullPathHash, float normalizedTime)
        {
            _FullPathHash = fullPathHash;
            _NormalizedTime = normalizedTime;
        }

        public int fullPathHash { get { return _FullPathHash; } }
        public float normalizedTime { get { return _NormalizedTime; } }
    }
}
