// Stand-in for Unity's AnimatorCondition (an editor type, here in UnityEngine): a test of one
// parameter.
namespace UnityEngine
{
    public struct AnimatorCondition
    {
        public AnimatorConditionMode mode;
        public string parameter;
        public float threshold;
    }
}
