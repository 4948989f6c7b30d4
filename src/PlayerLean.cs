/*
 * Sets the character's lean from animator state events. Entry applies the configured Lean flag and
 * Delay, while exit always clears the lean with no delay. Each side runs only when its flag is set
 * and the controller is enabled.
 */
using Skill.Framework;
using UnityEngine;

public class PlayerLean : StateMachineBehaviour {

	public bool Enter = true;
	public bool Exit;
	public float Delay = 0.25f;
	public bool Lean = true;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		if (Enter) {
			var character = animator.GetComponent<Controller>();
			if (character != null && character.enabled) {
				IActor player = (IActor)character;
				player.LeanState(Lean, Delay);
			}
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		if (Exit) {
			var character = animator.GetComponent<Controller>();
			if (character != null && character.enabled) {
				IActor player = (IActor)character;
				player.LeanState(false, 0);
			}
		}

	}

}
