/*
 * Animator state behaviour that, on entering or exiting its state (each gated by its own flag),
 * makes the enemy controller on the animator's object switch its collider to the configured
 * posture.
 */
using Skill.Framework;
using UnityEngine;

public class EnemyColliderPosture : StateMachineBehaviour {

	public Posture Posture;
	public bool Enter;
	public bool Exit;

	EnemyController _Enemy;

	void ValidateEnemy(Animator animator) {
		if (_Enemy == null)
			_Enemy = animator.GetComponent<EnemyController>();
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (!Enter) return;
		ValidateEnemy(animator);
		_Enemy.UpdateCollider(Posture);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (!Exit) return;
		ValidateEnemy(animator);
		_Enemy.UpdateCollider(Posture);
	}

}
