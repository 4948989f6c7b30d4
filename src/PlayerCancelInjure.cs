/*
 * On leaving its state, cancels the injury on the object's player controller if that controller is
 * enabled.
 */
using UnityEngine;

public class PlayerCancelInjure : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		var character = animator.GetComponent<PlayerController>();
		if (character != null && character.enabled) {
			character.CancelInjure();
		}

	}

}
