/*
 * Drives a machine-gun AI through three states: Idle, ChangeCover and Shoot. Handlers read the
 * player from ActorManager and call into an MmgController, which must be set on Controller before
 * ticking. Idle moves to ChangeCover when a living player exists. ChangeCover switches to a
 * different cover and then to Shoot. Shoot returns to Idle once the player is dead; otherwise it
 * loops through facing the enemy, a short random wait, firing until a reload is needed, stopping
 * fire and reloading.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;
using Skill.Movement;


public class MmgBehavior : BehaviorTree
{
	#region State names
	/// <summary>
	/// Each name must equal the name given to the matching BehaviorTreeState in CreateTree.
	/// DefaultState repeats the Idle name as a literal.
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

	//Shoot
	BehaviorTreeState _Shoot;
	Decorator _EnemyIsDead;
		ChangeState _GoToIdle;
	LoopSelector _ChangeCoverLoop;
		Action _LookAtEnemy;
		Action _Wait;
		Action _StartFire;
		Action _StopFire;
		Action _Reload;
	 
	//other
	TimeWatch _WaitTW = new TimeWatch();
	#endregion



	#region Properties

	public override string DefaultState { get { return "Idle"; } }

	/// <summary>
	/// Unlike the grenade tree, ChangeCover here has only the cover-switch sequence and no wait
	/// branch.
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

		_Shoot = new BehaviorTreeState("Shoot");
		_EnemyIsDead = new Decorator("EnemyIsDead", EnemyIsDead_Decoration);
		_GoToIdle = new ChangeState("GoToIdle", StateNames._Idle);
		_ChangeCoverLoop = new LoopSelector("ChangeCoverLoop");
		_LookAtEnemy = new Action("LookAtEnemy", LookAtEnemy_Action);
		_Wait = new Action("Wait", Wait_Action);
		// Ending the shared timer on reset stops an interrupted wait from carrying its remaining
		// time into the next pass of the loop.
		_Wait.Reset += Wait_Reset;
		_StartFire = new Action("StartFire", StartFire_Action);
		// Stops firing when the StartFire node is reset, so a burst cut short does not keep the
		// weapon firing.
		_StartFire.Reset += StartFire_Reset;
		_StopFire = new Action("StopFire", StopFire_Action);
		_Reload = new Action("Reload", Reload_Action);

		// build tree
		// Idle
		_Idle.Add(_GoToShlterSq);
		 _Idle.Add(_StayIdle);

		 _GoToShlterSq.Add(_EnemyExists);
		 _GoToShlterSq.Add(_GoToChangeCover);
		

		 // ChangeCover
		 _ChangeCover.Add(_ChangeCoverSq);
		
		 _ChangeCoverSq.Add(_SelectNewCover);
		 _ChangeCoverSq.Add(_GoToCover);
		 _ChangeCoverSq.Add(_GoToShoot);


		 _Shoot.Add(_EnemyIsDead);
		 _Shoot.Add(_ChangeCoverLoop);

		 _EnemyIsDead.SetChild(_GoToIdle);

		 // Loop order matters: the wait comes before firing, and StopFire and Reload run only
		 // after StartFire has succeeded.
		 _ChangeCoverLoop.Add(_LookAtEnemy);
		 // Each pass waits a random 0.2 to 0.7 seconds before firing.
		 _ChangeCoverLoop.Add(_Wait, new BehaviorParameterCollection(
		 	new BehaviorParameter("MinTime", 0.2f),
		 	new BehaviorParameter("MaxTime", 0.7f)));
		 _ChangeCoverLoop.Add(_StartFire);
		 _ChangeCoverLoop.Add(_StopFire);
		 _ChangeCoverLoop.Add(_Reload);



		return new BehaviorTreeState[] { _Idle, _ChangeCover, _Shoot };
	}

	public MmgController Controller { get; set; }

	#endregion


	#region Condition/Action handlers
	#region EnemyExists
	/// <summary>
	/// True only when a player exists and is not dead.
	/// </summary>
	bool EnemyExists_Condition(object sender, BehaviorParameterCollection parameters)
	{
		if (ActorManager.Player != null)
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
	/// Fails when no cover is offered, or only the current one is, so GoToCover and GoToShoot
	/// follow only an actual switch.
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
	BehaviorResult GoToCover_Action(object sender, BehaviorParameterCollection parameters)
	{
		if (Controller.IsSwitchingCover)
			return BehaviorResult.Running;
		return BehaviorResult.Success;
	}
	#endregion

	#region EnemyIsDead
	/// <summary>
	/// A missing player counts as dead, which sends Shoot back to Idle.
	/// </summary>
	bool EnemyIsDead_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		if (ActorManager.Player != null)
			return ActorManager.Player.Health.IsDead;
		return true;
	}
	#endregion

	#region wait
	/// <summary>
	/// A single TimeWatch is shared by every use of _Wait. The first tick draws a duration between
	/// MinTime and MaxTime and returns Running. The tick after it expires ends the timer and
	/// succeeds, leaving it disabled for a fresh draw.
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

	#region StartFire_Action
	/// <summary>
	/// The first tick starts firing and returns Running. Later ticks succeed once the controller
	/// reports NeedReload and otherwise stay Running. This handler never returns Failure.
	/// </summary>
	BehaviorResult StartFire_Action(object sender, BehaviorParameterCollection parameters)
	{
		Action action = (Action)sender;
		if (!action.IsBegined)
		{
			Controller.StartFire();
		}
		else
		if (Controller.NeedReload)
			return BehaviorResult.Success;

		return BehaviorResult.Running;
	}

	void StartFire_Reset(Action action)
	{
		Controller.StopFire();
	}
	#endregion

	#region StopFire_Action
	BehaviorResult StopFire_Action(object sender, BehaviorParameterCollection parameters)
	{
		Controller.StopFire();
		return BehaviorResult.Success;
	}
	#endregion

	#region Reload_Action
	/// <summary>
	/// Starts reloading on the first tick and always returns Running then. Later ticks succeed as
	/// soon as IsReloading is false.
	/// </summary>
	BehaviorResult Reload_Action(object sender, BehaviorParameterCollection parameters)
	{
		Action action = (Action)sender;
		if (!action.IsBegined)
		{
			Controller.Reload();
		}
		else
		if (!Controller.IsReloading)
			return BehaviorResult.Success;

		return BehaviorResult.Running;
	}
	#endregion

	#region LookAtEnemy
	/// <summary>
	/// Turns toward the enemy and succeeds on the same tick.
	/// </summary>
	BehaviorResult LookAtEnemy_Action(object sender, BehaviorParameterCollection parameters)
	{
		Controller.LookAtEnemy();
		return BehaviorResult.Success;
	}
	#endregion

	#region NeedReload
	bool NeedReload_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		return Controller.NeedReload;
	}
	#endregion
	#endregion
}
