// Stand-in for Unity's AnimatorStateTransition (an editor type, here in UnityEngine): taken at once
// (no blending) when all its conditions hold and, with an exit time, once the state's normalized
// time has reached it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorStateTransition
    {
        public AnimatorState destinationState;
        public bool hasExitTime;
        public float exitTime = 1;
        public readonly List<AnimatorCondition> conditions = new List<AnimatorCondition>();

        public AnimatorStateTransition AddCondition(AnimatorConditionMode mode, float threshold, string parameter)
        {
            conditions.Add(new AnimatorCondition { mode = mode, threshold = threshold, parameter = parameter });
            return this;
        }
    }
}
