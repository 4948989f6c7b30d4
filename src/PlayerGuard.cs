/*
 * Turns the player's guards on or off, per the Active flag, on state entry and/or exit as chosen
 * by the Enter and Exit flags. The player controller is cached on first use.
 */
using UnityEngine;

public class PlayerGuard : StateMachineBehaviour {

	public bool Enter = true;
	public bool Active;
	public bool Exit;
	PlayerController _Player;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		if (Enter) {
			if (_Player == null)
				_Player = animator.GetComponent<PlayerController>();
			_Player.ActivateGuards(Active);
		}

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		if (Exit) {
			if (_Player == null)
				_Player = animator.GetComponent<PlayerController>();
			_Player.ActivateGuards(Active);
		}

	}

}
