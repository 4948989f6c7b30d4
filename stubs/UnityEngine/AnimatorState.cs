// Stand-in for Unity's AnimatorState (an editor type, here in UnityEngine) with what its motion
// gives: a length in seconds, looping, a speed (times a float parameter when one is named), the
// animation events, the StateMachineBehaviours (each Animator plays copies of its own) and the
// transitions out, tried in the order added.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorState
    {
        public readonly string name;
        public readonly int nameHash;
        public readonly int fullPathHash;
        public float length = 1;
        public bool loop;
        public float speed = 1;
        public string speedParameter;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<AnimatorStateTransition> transitions = new List<AnimatorStateTransition>();

        public AnimatorState(string layerName, string stateName)
        {
            name = stateName;
            nameHash = Animator.StringToHash(stateName);
            fullPathHash = Animator.StringToHash(layerName + "." + stateName);
        }

        public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour
        {
            var behaviour = ScriptableObject.CreateInstance<T>();
            behaviours.Add(behaviour);
            return behaviour;
        }

        public AnimatorStateTransition AddTransition(AnimatorState destinationState, bool defaultExitTime = false)
        {
            var transition = new AnimatorStateTransition { destinationState = destinationState, hasExitTime = defaultExitTime };
            transitions.Add(transition);
            return transition;
        }

        public void AddEvent(string functionName, float time)
        {
            events.Add(new AnimationEvent { functionName = functionName, time = time });
        }
    }
}
