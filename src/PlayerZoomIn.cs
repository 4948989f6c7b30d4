/*
 * On entering its state, zooms the object's player controller in if it is enabled. The controller
 * is cached after the first lookup.
 */
using UnityEngine;

public class PlayerZoomIn : StateMachineBehaviour {

	PlayerController _Controller;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
			int layerIndex) {
		
		if (_Controller == null)
			_Controller = animator.GetComponent<PlayerController>();
		if (_Controller != null && _Controller.enabled)
			_Controller.ZoomIn();
	}

}
