/*
 * Each move callback of the animator state moves a living, enabled character toward cover through
 * GoTowardCover. Forward and the smoothing factor are passed along unchanged.
 */
using UnityEngine;
using Skill.Framework;

public class RoadieRun : StateMachineBehaviour {

	public bool Forward;
	public float SmoothingFactor = 1;
	bool _Stop;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		
		_Stop = false;

	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		if (!_Stop) {
			var character = animator.GetComponent<Controller>();
			if (character != null && character.enabled && !character.Health.IsDead) {
				IActor actor = (IActor)character;
				// Once this returns true, calls stop until the state is entered again.
				_Stop = actor.GoTowardCover(Forward, SmoothingFactor);
			}
		}
	}

}
