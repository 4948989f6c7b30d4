/*
 * Sends grenade start on state entry and grenade end on exit to the object's player controller,
 * each gated by its own flag. Entry requires the controller to be enabled, but exit does not, so
 * the end still reaches a disabled controller.
 */
using UnityEngine;

public class ThrowGrenade : StateMachineBehaviour {
	
	public bool SendStart = true;
	public bool SendEnd = true;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		if (SendStart) {
			var character = animator.GetComponent<Skill.Framework.Controller>();
			if (character != null && character.enabled) {
				PlayerController player = (PlayerController)character;
				player.StartGrenade();
			}
		}

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		if (SendEnd) {
			var character = animator.GetComponent<Skill.Framework.Controller>();
			if (character != null) {
				PlayerController player = (PlayerController)character;
				player.EndGrenade();
			}
		}

	}

}
