/*
 * Drives a grenade-throwing AI through three states: Idle, ChangeCover and Shoot. Condition,
 * action and decorator handlers read the player from ActorManager and call into a
 * GrenadeController, which must be assigned to Controller before the tree ticks. Idle moves to
 * ChangeCover once a living player exists. ChangeCover picks and walks to a different cover, then
 * moves to Shoot. Shoot returns to Idle when the player is dead; otherwise it throws grenades
 * between random waits and may move to another cover after taking damage.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;
using Skill.Movement;



public class GrenadeBehavior : BehaviorTree
{
	#region State names
	/// <summary>
	/// Names the ChangeState nodes use to switch states. Each must equal the name given to the
	/// matching BehaviorTreeState in CreateTree, and DefaultState repeats the Idle one as a
	/// literal.
	/// </summary>
	public static class StateNames
	{
		public static string _Idle = "Idle";
		public static string _ChangeCover = "ChangeCover";
		public static string _Shoot = "Shoot";
	}
	#endregion



	#region Behavior tree states
	//Idle
	BehaviorTreeState _Idle;
	SequenceSelector _GoToShlterSq;
	Condition _EnemyExists;
	ChangeState _GoToChangeCover;
	Action _StayIdle;
	
	//ChangeCover
	BehaviorTreeState _ChangeCover;
	SequenceSelector _ChangeCoverSq;
	Action _SelectNewCover;
	Action _GoToCover;
	ChangeState _GoToShoot;
	SequenceSelector _WaitSq;
	Action _Wait;
	
	//Shoot
	BehaviorTreeState _Shoot;
	Decorator _EnemyIsDead;
	ChangeState _GoToIdle;
	SequenceSelector _ShootSq;
	AccessLimitDecorator _AccessThrow;
	Action _ThrowGrenade;
	Decorator _GoIfDamaged;

	//other
	TimeWatch _WaitTW = new TimeWatch();

	#endregion



	#region Properties

	public override string DefaultState { get { return "Idle"; } }

	/// <summary>
	/// Creates every node first and wires them afterwards. The same _Wait action and _GoToShoot
	/// node are attached under several parents. Each _Wait placement carries its own
	/// MinTime/MaxTime pair, which Wait_Action reads from the parameters it is given.
	/// </summary>
	protected override BehaviorTreeState[] CreateTree()
	{
		// create states
		_Idle = new BehaviorTreeState("Idle");
		_GoToShlterSq = new SequenceSelector("GoToShlterSq");
		_EnemyExists = new Condition("EnemyExists", EnemyExists_Condition);
		_GoToChangeCover = new ChangeState("GoToChangeCover", StateNames._ChangeCover);
		_StayIdle = new Action("StayIdle", StayIdle_Action);

		_ChangeCover = new BehaviorTreeState("ChangeCover");
		_ChangeCoverSq = new SequenceSelector("ChangeCoverSq");
		_SelectNewCover = new Action("SelectNewCover", SelectNewCover_Action);
		_GoToCover = new Action("GoToCover", GoToCover_Action);
		_GoToShoot = new ChangeState("GoToShoot", StateNames._Shoot);
		_WaitSq = new SequenceSelector("WaitSq");
		_Wait = new Action("Wait", Wait_Action);
		// Ends the shared timer when the wait node is reset, so an interrupted wait does not leave
		// a running TimeWatch for the next _Wait placement to continue.
		_Wait.Reset += Wait_Reset;

		_Shoot = new BehaviorTreeState("Shoot");
		_EnemyIsDead = new Decorator("EnemyIsDead", EnemyIsDead_Decoration);
		_GoToIdle = new ChangeState("GoToIdle", StateNames._Idle);

		_ShootSq = new SequenceSelector("ShootSq");
		// Throw access is bound to GrenadeKeys.ThrowG, one static key shared by every
		// GrenadeBehavior instance.
		_AccessThrow = new AccessLimitDecorator("AccessThrow", AccessThrow_Decoration, GrenadeKeys.ThrowG);
		_ThrowGrenade = new Action("ThrowGrenade", ThrowGrenade_Action);
		_GoIfDamaged = new Decorator("GoIfDamaged", GoIfDamaged_Decoration);
		_GoIfDamaged.NeverFail = true;


		// build tree
		// Idle
		_Idle.Add(_GoToShlterSq);
		_Idle.Add(_StayIdle);

		_GoToShlterSq.Add(_EnemyExists);
		_GoToShlterSq.Add(_GoToChangeCover);
		

		// ChangeCover
		_ChangeCover.Add(_ChangeCoverSq);
		// Gives ChangeCover a second branch: a wait of 1 to 2 seconds, then the switch to Shoot.
		_ChangeCover.Add(_WaitSq);
		
		_ChangeCoverSq.Add(_SelectNewCover);
		_ChangeCoverSq.Add(_GoToCover);
		_ChangeCoverSq.Add(_GoToShoot);

		_WaitSq.Add(_Wait, new BehaviorParameterCollection(
			new BehaviorParameter("MinTime", 1f),
			new BehaviorParameter("MaxTime", 2f)));
		_WaitSq.Add(_GoToShoot);

		_Shoot.Add(_EnemyIsDead);
		_Shoot.Add(_ShootSq);
		_Shoot.Add(_Wait, new BehaviorParameterCollection(
			new BehaviorParameter("MinTime", 0.2f),
			new BehaviorParameter("MaxTime", 0.5f)));

		_EnemyIsDead.SetChild(_GoToIdle);
		
		// Shoot
		_ShootSq.Add(_AccessThrow);
		_ShootSq.Add(_ThrowGrenade);

		_ShootSq.Add(_Wait, new BehaviorParameterCollection(
			new BehaviorParameter("MinTime", 0.5f),
			new BehaviorParameter("MaxTime", 1.5f)));
		_ShootSq.Add(_GoIfDamaged);

		// The wait under the access-limited branch lasts 1 to 1.5 seconds. It is separate from the
		// 0.5 to 1.5 second wait that follows the throw.
		_AccessThrow.SetChild(_Wait, new BehaviorParameterCollection(
			new BehaviorParameter("MinTime", 1f),
			new BehaviorParameter("MaxTime", 1.5f)));

		// A damage-triggered cover change reuses the Idle branch's _GoToChangeCover node.
		_GoIfDamaged.SetChild(_GoToChangeCover);

		return new BehaviorTreeState[] { _Idle, _ChangeCover, _Shoot };
	}

	public GrenadeController Controller { get; set; }

	#endregion


	#region Condition/Action handlers
	#region EnemyExists
	/// <summary>
	/// True only when a player exists and is alive; a missing player counts as no enemy.
	/// </summary>
	bool EnemyExists_Condition(object sender, BehaviorParameterCollection parameters)
	{
		if(ActorManager.Player != null)
			return !ActorManager.Player.Health.IsDead;
		return false;
	}
	#endregion

	#region StayIdle
	BehaviorResult StayIdle_Action(object sender, BehaviorParameterCollection parameters)
	{
		Controller.StayIdle();
		return BehaviorResult.Success;
	}
	#endregion

	#region SelectNewCover_Action
	/// <summary>
	/// Fails when the controller offers no cover, or only the one already held, so SwitchTo runs
	/// only for a different cover. GoToCover then polls the IsSwitchingCover flag that this switch
	/// sets.
	/// </summary>
	BehaviorResult SelectNewCover_Action(object sender, BehaviorParameterCollection parameters)
	{
		Cover cover = Controller.SelectNewCover();
		if (cover != null && cover != Controller.CurrentCover)
		{
			Controller.SwitchTo(cover);
			return BehaviorResult.Success;
		}

		return BehaviorResult.Failure;
	}
	#endregion

	#region GoToCover_Action
	/// <summary>
	/// Stays Running for as long as the controller is still moving between covers.
	/// </summary>
	BehaviorResult GoToCover_Action(object sender, BehaviorParameterCollection parameters)
	{
		if (Controller.IsSwitchingCover)
			return BehaviorResult.Running;
		return BehaviorResult.Success;
	}
	#endregion

	#region EnemyIsDead
	/// <summary>
	/// A missing player counts as dead, so the Shoot state falls back to Idle instead of reading a
	/// null player.
	/// </summary>
	bool EnemyIsDead_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		if (ActorManager.Player != null)
			return ActorManager.Player.Health.IsDead;
		return true;
	}
	#endregion

	#region ThrowGrenade_Action
	/// <summary>
	/// Starts the throw only on the first tick, while the action has not begun. Later ticks report
	/// Running until IsThrowingGrenade clears. The flag is also read on that first tick, so a throw
	/// that is already finished succeeds at once.
	/// </summary>
	BehaviorResult ThrowGrenade_Action(object sender, BehaviorParameterCollection parameters)
	{
		Action action = (Action)sender;
		if (!action.IsBegined)
		{
			Controller.ThrowGrenade();
		}

		if (Controller.IsThrowingGrenade)
			return BehaviorResult.Running;
		return BehaviorResult.Success;
	}
	#endregion

	#region wait
	/// <summary>
	/// A single TimeWatch serves every placement of _Wait. The first tick starts it with a random
	/// length between that placement's MinTime and MaxTime (1 and 2 gives, say, 1.4 s) and returns
	/// Running. Later ticks return Running until the time is over, then end the timer and succeed,
	/// so the next call draws a new length.
	/// </summary>
	BehaviorResult Wait_Action(object sender, BehaviorParameterCollection parameters)
	{
		if (!_WaitTW.IsEnabled)
		{
			float minTime = (float)parameters["MinTime"];
			float maxTime = (float)parameters["MaxTime"];
			_WaitTW.Begin(Random.Range(minTime, maxTime), false);
		}
		else if (_WaitTW.IsOver)
		{
			_WaitTW.End();
			return BehaviorResult.Success;
		}

		return BehaviorResult.Running;
	}

	void Wait_Reset(Action action)
	{
		_WaitTW.End();
	}
	#endregion

	#region GoIfDamaged
	/// <summary>
	/// With fewer than two covers there is nowhere to move. A LeftRight cover moves without
	/// checking damage. Otherwise at least one cover must have no actor and a damage flag must be
	/// pending. The flag is cleared on read, so one hit triggers one move.
	/// </summary>
	bool GoIfDamaged_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		if (Controller.CurrentCover.Manager.Covers.Length < 2)
			return false;

		// Left / Right
		if (Controller.CurrentCover.Direction == CoverDirection.LeftRight)
			return true;

		// cover is full?
		bool hasEmpty = false;
		for(int i = 0; i<Controller.CurrentCover.Manager.Covers.Length;++i)
		{
			Cover cover = Controller.CurrentCover.Manager.Covers[i];
			if (cover.Actor == null)
			{
				hasEmpty = true;
				break;
			}
		}

		if (!hasEmpty)
			return false;

		// is damaged?
		bool isDamaged = Controller.IsDamaged;
		Controller.IsDamaged = false;
		return isDamaged;
	}
	#endregion

	#region Throw
	bool Throw_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		return true;
	}
	#endregion

	#region AccessThrow
	bool AccessThrow_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		// Throwing is allowed only while global game input is enabled.
		return GameInput.InputEnable;
	}
	#endregion
	#endregion
}

#region GrenadeKeys
public static class GrenadeKeys
{
	/// <summary>
	/// Created with a counter of 1. Because it is static, the same key object is used by all
	/// grenade behaviors.
	/// </summary>
	static CounterLimitAccessKey _ThrowG = new CounterLimitAccessKey("ThrowG", 1);
	public static CounterLimitAccessKey ThrowG { get { return _ThrowG; } }
}
#endregion
