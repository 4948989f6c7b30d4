// Stand-in for Unity's AnimatorStateMachine (an editor type, here in UnityEngine): a layer's states,
// the first added being the default one, and the transitions from Any State.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorStateMachine
    {
        public string name;
        public AnimatorState defaultState;
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public readonly List<AnimatorStateTransition> anyStateTransitions = new List<AnimatorStateTransition>();

        public AnimatorState AddState(string stateName)
        {
            var state = new AnimatorState(name, stateName);
            states.Add(state);
            if (defaultState == null) defaultState = state;
            return state;
        }

        public AnimatorStateTransition AddAnyStateTransition(AnimatorState destinationState)
        {
            var transition = new AnimatorStateTransition { destinationState = destinationState };
            anyStateTransitions.Add(transition);
            return transition;
        }
    }
}
