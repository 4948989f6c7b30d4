// Stand-in for Unity's AnimatorConditionMode (an editor type, here in UnityEngine): If and IfNot test
// a bool or trigger, the others compare an int or float with the threshold.
namespace UnityEngine
{
    public enum AnimatorConditionMode
    {
        If,
        IfNot,
        Greater,
        Less,
        Equals,
        NotEqual
    }
}
