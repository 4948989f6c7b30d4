/*
 * Zooms the player out for the length of an animator state: out on entry and back in on exit. The
 * controller is looked up once, and each call is skipped while it is disabled.
 */
using UnityEngine;

public class PlayerZoomOutIn : StateMachineBehaviour {

	PlayerController _Controller;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		if (_Controller == null)
			_Controller = animator.GetComponent<PlayerController>();
		if (_Controller != null && _Controller.enabled)
			_Controller.ZoomOut();
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		if (_Controller == null)
			_Controller = animator.GetComponent<PlayerController>();
		if (_Controller != null && _Controller.enabled)
			_Controller.ZoomIn();
	}

}
