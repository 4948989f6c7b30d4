/*
 * On entering its state, tells the object's enabled character controller, through IActor, that it
 * has reached cover.
 */
using Skill.Framework;
using UnityEngine;

public class ReachedCover : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		var character = animator.GetComponent<Controller>();
		if (character != null && character.enabled) {
			IActor actor = (IActor)character;
			actor.ReachedCover();
		}

	}

}
