/*
 * Drives the object's LeanOffsetManager over an animator state while the controller is enabled. On
 * entry it begins the offset at 0 percent, each update sets the percent from normalized time, and
 * exit ends it.
 */
using UnityEngine;
using Skill.Framework;

public class LeanOffset : StateMachineBehaviour {

	LeanOffsetManager _Lom;
	Controller _Actor;
	public float Offset = 0.6f;
	public float MaxTime = 1f;

	void ValidateLom(Animator animator) {
		if (_Lom != null)
			return;
		_Lom = animator.GetComponent<LeanOffsetManager>();
		_Actor = animator.GetComponent<Controller>();
	}

	public override void OnStateEnter(Animator animator,
		AnimatorStateInfo stateInfo, int layerIndex) {
		ValidateLom(animator);
		if (_Lom != null && _Actor.enabled) {
			_Lom.Begin(Offset);
			_Lom.SetPercent(0);
		}
	}

	public override void OnStateUpdate(Animator animator,
		AnimatorStateInfo stateInfo, int layerIndex) {
		ValidateLom(animator);
		if (_Lom != null && _Actor.enabled) {
			// With MaxTime 1 and normalized time 0.5 the percent is 0.5. The value is not clamped,
			// so it passes 1 once time exceeds MaxTime.
			_Lom.SetPercent(stateInfo.normalizedTime / MaxTime);
		}
	}

	public override void OnStateExit(Animator animator,
		AnimatorStateInfo stateInfo, int layerIndex) {
		ValidateLom(animator);
		if (_Lom != null && _Actor.enabled)
			_Lom.End();
	}

}
