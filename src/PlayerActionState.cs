/*
 * Calls the player's ActionStart and ActionEnd at chosen points of an animator state, measured in
 * normalized time, and can call ActionEnd again on exit. Both flags reset on entry, so each call
 * fires at most once per entry.
 */
using UnityEngine;

public class PlayerActionState : StateMachineBehaviour {

	public bool Begin = true;
	public bool Exit;
	public bool End = true;
	public float EndPercent = 0.9f;
	public float BeginPercent;
	PlayerController _Player;
	bool _BeginCalled;
	bool _EndCalled;

	/// <summary>
	/// The player is cached only when it is found enabled; until then it is looked up again on each
	/// call.
	/// </summary>
	void CheckPlayer(Animator animator) {
		if (_Player == null) {
			var character = animator.GetComponent<Skill.Framework.Controller>();
			if (character != null && character.enabled)
				_Player = (PlayerController)character;

		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		_BeginCalled = false;
		_EndCalled = false;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {

		// Begin and end sit in an else chain, so end can't fire on the update that fires begin.
		// With defaults, begin fires on the first update and end from 0.9 on.
		if (Begin && !_BeginCalled) {
			if (stateInfo.normalizedTime >= BeginPercent) {
				CheckPlayer(animator);
				if (_Player != null && _Player.enabled && !_Player.Health.IsDead)
					_Player.ActionStart();
				// The call is marked done even if the player was dead or disabled, so a skipped
				// call is not retried.
				_BeginCalled = true;
			}
		}
		else if (End && !_EndCalled && stateInfo.normalizedTime >= EndPercent) {
			CheckPlayer(animator);
			if (_Player != null && _Player.enabled && !_Player.Health.IsDead)
				_Player.ActionEnd();
			_EndCalled = true;
		}

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo,
		int layerIndex) {
		
		if (!Exit) return;
		CheckPlayer(animator);
		if (_Player != null && _Player.enabled && !_Player.Health.IsDead) {
			_Player.ActionEnd();
		}

	}

}
