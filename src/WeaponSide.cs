/*
 * Once per state entry, when normalized time reaches Time (0.5 by default, halfway through the
 * first loop), switches the player's weapon to the left or right side as Left chooses.
 */
using UnityEngine;

public class WeaponSide : StateMachineBehaviour {

	public float Time = 0.5f;
	bool _Done;
	public bool Left;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		_Done = false;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		if (!_Done && stateInfo.normalizedTime >= Time) {
			var character = animator.GetComponent<Skill.Framework.Controller>();
			if (character != null && character.enabled) {
				PlayerController player = (PlayerController)character;
				if (Left)
					player.LeftWeapon();
				else
					player.RightWeapon();
			}
			// The switch is marked done even when the controller is missing or disabled, so it is
			// not retried.
			_Done = true;
		}
	}

}
