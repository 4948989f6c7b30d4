/*
 * On leaving its state, sets the lean state of the enabled character controller on the animator's
 * object, using the configured flag and delay.
 */
using Skill.Framework;
using UnityEngine;

public class EnemyLean : StateMachineBehaviour {

	public bool Lean;
	public float Delay;

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		var character = animator.GetComponent<Controller>();
		if (character != null && character.enabled) {
			IActor actor = (IActor)character;
			actor.LeanState(Lean, Delay);
		}

	}

}
