/*
 * Brackets an animator state with grenade start and end calls on the object's controller. The
 * calls are skipped while the controller is disabled, and the cast requires that controller to be
 * a GrenadeController.
 */
using UnityEngine;

public class EnemyThrowGrenade : StateMachineBehaviour {
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		var character = animator.GetComponent<Skill.Framework.Controller>();
		if (character != null && character.enabled) {
			GrenadeController enemy = (GrenadeController)character;
			enemy.StartGrenade();
		}

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		var character = animator.GetComponent<Skill.Framework.Controller>();
		if (character != null && character.enabled) {
			GrenadeController enemy = (GrenadeController)character;
			enemy.EndGrenade();
		}

	}

}
