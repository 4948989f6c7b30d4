/*
 * Builds an enemy soldier's behavior tree with three states, Idle, ChangeCover and Shoot, and
 * drives it through the Controller property, which must be set before the tree runs. Idle hands
 * over to ChangeCover while the player is alive. ChangeCover picks a new cover, waits until the
 * soldier gets there, then hands over to Shoot. Shoot returns to Idle once the player is dead.
 * Otherwise it reloads when ammo is low, leans up, fires short bursts, leans down, may leave after
 * damage and turns toward the player on two-sided covers. Timed actions keep their progress across
 * ticks in TimeWatch fields, which their Reset handlers clear.
 */
using System;
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;
using Action = Skill.Framework.AI.Action;


public class SoldierBehavior : BehaviorTree 
{
	private BehaviorTreeState _Idle;
	private SequenceSelector _GoToShlterSq;
	private Condition _EnemyExists;
	private ChangeState _GoToChangeCover;
	private Action _StayIdle;
	private BehaviorTreeState _ChangeCover;
	private SequenceSelector _ChangeCoverSq;
	private Action _SelectNewCover;
	private Action _GoToCover;
	private ChangeState _GoToShoot;
	private BehaviorTreeState _Shoot;
	private Decorator _EnemyIsDead;
	private ChangeState _GoToIdle;
	private SequenceSelector _ShootSq;
	private Decorator _NeedReload;
	private Action _Reload;
	private Action _Lean;
	private Decorator _FireOnTarget;
	private LoopSelector _FireLoop;
	private Condition _AmmoCount;
	private Condition _CanFireEnemy;
	private Action _StartFire;
	private Action _Wait;
	private Action _StopFire;
	private Condition _Damaged;
	private Decorator _GoIfDamaged;
	private Action _CheckSide;

	public SoldierBehavior() 
	{

	}

	/// <summary>
	/// The tree starts in Idle because this name matches the first state built in CreateTree.
	/// </summary>
	public override string DefaultState
	{
		get 
		{
			return StateNames._Idle;
		}
	}

	protected override BehaviorTreeState[] CreateTree()
	{
		
		this._Idle = new BehaviorTreeState(StateNames._Idle);
		this._GoToShlterSq = new SequenceSelector("GoToShlterSq");
		this._EnemyExists = new Condition("EnemyExists", EnemyExists_Condition); 
		this._GoToChangeCover = new ChangeState("GoToChangeCover", StateNames._ChangeCover);
		this._StayIdle = new Action("StayIdle", StayIdle_Action);
		this._ChangeCover = new BehaviorTreeState(StateNames._ChangeCover);
		this._ChangeCoverSq = new SequenceSelector("ChangeCoverSq");
		this._SelectNewCover = new Action("SelectNewCover", SelectNewCover_Action);
		this._GoToCover = new Action("GoToCover", GoToCover_Action);
		this._GoToShoot = new ChangeState("GoToShoot", StateNames._Shoot);
		this._Shoot = new BehaviorTreeState(StateNames._Shoot);
		this._EnemyIsDead = new Decorator("EnemyIsDead", EnemyIsDead_Decoration); 
		this._GoToIdle = new ChangeState("GoToIdle", StateNames._Idle);
		this._ShootSq = new SequenceSelector("ShootSq");
		// NeverFail is set on all three decorators inside ShootSq (NeedReload, FireOnTarget,
		// GoIfDamaged); EnemyIsDead, which heads the Shoot state, leaves it unset.
		this._NeedReload = new Decorator("NeedReload", NeedReload_Decoration); this._NeedReload.NeverFail = true;
		this._Reload = new Action("Reload", Reload_Action);
		this._Lean = new Action("Lean", Lean_Action);
		this._FireOnTarget = new Decorator("FireOnTarget", FireOnTarget_Decoration); this._FireOnTarget.NeverFail = true;
		this._FireLoop = new LoopSelector("FireLoop"); this._FireLoop.LoopCount = 3;
		this._AmmoCount = new Condition("AmmoCount", AmmoCount_Condition); 
		this._CanFireEnemy = new Condition("CanFireEnemy", CanFireEnemy_Condition); 
		this._StartFire = new Action("StartFire", StartFire_Action); this._StartFire.Reset += StartFire_Reset;
		this._Wait = new Action("Wait", Wait_Action); this._Wait.Reset += Wait_Reset;
		this._StopFire = new Action("StopFire", StopFire_Action);
		this._Damaged = new Condition("Damaged", Damaged_Condition);
		this._GoIfDamaged = new Decorator("GoIfDamaged", GoIfDamaged_Decoration);this._GoIfDamaged.NeverFail = true;
		this._CheckSide = new Action("CheckSide", CheckSide_Action); 

		#region Relations 

		// Children are added in order, so GoToShlterSq comes before StayIdle.
		_Idle.Add(_GoToShlterSq);
		_Idle.Add(_StayIdle);

		_GoToShlterSq.Add(_EnemyExists);
		_GoToShlterSq.Add(_GoToChangeCover);

		_ChangeCover.Add(_ChangeCoverSq);
		// GoToShoot is one node added in two places, directly to ChangeCover and at the end of
		// ChangeCoverSq; EnemyExists and GoToChangeCover are shared the same way.
		_ChangeCover.Add(_GoToShoot);

		_ChangeCoverSq.Add(_SelectNewCover);
		_ChangeCoverSq.Add(_GoToCover);
		_ChangeCoverSq.Add(_GoToShoot);

		_Shoot.Add(_EnemyIsDead);
		_Shoot.Add(_ShootSq);

		_EnemyIsDead.SetChild(_GoToIdle);

		_ShootSq.Add(_NeedReload);
		// The same Lean node is added twice, first with "state" true (lean up) and later with
		// false (lean down), so the firing happens between the two.
		_ShootSq.Add(_Lean, new BehaviorParameterCollection(new BehaviorParameter("state", true)));
		_ShootSq.Add(_FireOnTarget);
		_ShootSq.Add(_Lean, new BehaviorParameterCollection(new BehaviorParameter("state", false)));
		_ShootSq.Add(_GoIfDamaged);
		_ShootSq.Add(_CheckSide);


		_NeedReload.SetChild(_Reload);

		_FireOnTarget.SetChild(_FireLoop);
		_FireLoop.Add(_EnemyExists);
		// Firing needs ClipAmmo above 3: 4 rounds passes, 3 fails. NeedReload triggers below 4, so
		// the two thresholds meet.
		_FireLoop.Add(_AmmoCount, new BehaviorParameterCollection(new BehaviorParameter("clipSize", 3)));
		_FireLoop.Add(_CanFireEnemy);
		// Each burst lasts a random 0.4–1.0 s, and each pause after it a random 0.4–0.8 s.
		_FireLoop.Add(_StartFire, new BehaviorParameterCollection(new BehaviorParameter("MinTime", 0.4f), new BehaviorParameter("MaxTime", 1.0f)));
		_FireLoop.Add(_Wait, new BehaviorParameterCollection(new BehaviorParameter("MinTime", 0.4f), new BehaviorParameter("MaxTime", 0.8f)));
		_FireLoop.Add(_StopFire);							   
		// With "value" false, Damaged_Condition passes only while the soldier is not damaged.
		_FireLoop.Add(_Damaged , new BehaviorParameterCollection(new BehaviorParameter("value" , false)));

		// Reuses the Idle transition node so a hit in Shoot can send the soldier back to
		// ChangeCover.
		_GoIfDamaged.SetChild(_GoToChangeCover);
		#endregion

		return new BehaviorTreeState[] { _Idle, _ChangeCover , _Shoot};
	}

	/// <summary>
	/// Most handlers use this without a null check.
	/// </summary>
	public SoldierController Controller { get; set; }

	private bool EnemyExists_Condition(object sender, BehaviorParameterCollection parameters)
	{
		// A missing player counts as no enemy.
		if (ActorManager.Player != null)
		{
			return !ActorManager.Player.Health.IsDead;
		}

		return false;
	}

	private BehaviorResult StayIdle_Action(object sender, BehaviorParameterCollection parameters)
	{
		Controller.StayIdle();
		return BehaviorResult.Success;
	}

	private BehaviorResult SelectNewCover_Action(object sender, BehaviorParameterCollection parameters)
	{
		Cover newCover = Controller.SelectNewCover();
		// Fails when no cover is found or the same cover comes back, so the sequence goes no
		// further.
		if (newCover != null && newCover != Controller.CurrentCover)
		{
			Controller.SwitchTo(newCover);
			return BehaviorResult.Success;
		}
		return BehaviorResult.Failure;
	}

	private BehaviorResult GoToCover_Action(object sender, BehaviorParameterCollection parameters)
	{
		// Running until the Controller reports the switch has finished.
		if ( Controller.IsSwitchingCover )
		{
			return BehaviorResult.Running;
		}

		return BehaviorResult.Success;
	}

	private BehaviorResult Lean_Action(object sender, BehaviorParameterCollection parameters)
	{
		bool state = (bool)parameters["state"];
		Action action = (Action)sender;
		// The lean command is sent only on the first tick; later ticks only poll IsInLeanState
		// until it matches the requested state.
		if (!action.IsBegined)
		{
			if (state)
			{
				Controller.LeanUp();
			}
			else
			{
				Controller.LeanDown();
			}
		}

		if (state && Controller.IsInLeanState)
		{
			return BehaviorResult.Success;
		}
		else if (!state && !Controller.IsInLeanState)
		{
			return BehaviorResult.Success;
		}

		return BehaviorResult.Running;
	}

	

	private bool AmmoCount_Condition(object sender, BehaviorParameterCollection parameters)
	{
		int clipSize = (int)parameters["clipSize"];
		// Strictly greater: with clipSize 3, ClipAmmo 3 fails.
		return Controller.Weapon.SelectedProjectile.ClipAmmo > clipSize; 
	}

	
	TimeWatch _FireTW = new TimeWatch();
	private BehaviorResult StartFire_Action(object sender, BehaviorParameterCollection parameters)
	{
		// An empty clip ends the action at once and clears the timer; StopFire_Action comes next
		// in the loop.
		if (Controller.Weapon.SelectedProjectile.ClipAmmo == 0)
		{
			_FireTW.End();
			return BehaviorResult.Success;
		}

		// First tick picks a random duration, starts the timer and opens fire; later ticks return
		// Running until the timer is over, then stop firing and succeed.
		if (!_FireTW.IsEnabled)
		{
			float min = (float)parameters["MinTime"];
			float max = (float)parameters["MaxTime"];
			float time = UnityEngine.Random.Range(min, max);
			_FireTW.Begin(time, false);
			Controller.StartFire();
		}
		else if (_FireTW.IsOver)
		{			
			_FireTW.End();
			Controller.StopFire();
			return BehaviorResult.Success;
		}
		
		return BehaviorResult.Running; 
	}

	/// <summary>
	/// Clears the burst if the action is reset, so the next run picks a new duration.
	/// </summary>
	private void StartFire_Reset(Action action)
	{
		Controller.StopFire();
		_FireTW.End();
	}

	TimeWatch _WaitTW = new TimeWatch();
	private BehaviorResult Wait_Action(object sender, BehaviorParameterCollection parameters)
	{
		// Same timer scheme as StartFire_Action, but without firing.
		if (!_WaitTW.IsEnabled)
		{
			float min = (float)parameters["MinTime"];
			float max = (float)parameters["MaxTime"];
			float time = UnityEngine.Random.Range(min, max);
			_WaitTW.Begin(time, false);
		}
		else if (_WaitTW.IsOver)
		{
			_WaitTW.End();
			return BehaviorResult.Success;
		}
		return BehaviorResult.Running;
	}

	private void Wait_Reset(Action action)
	{
		_WaitTW.End();
	}

	private BehaviorResult StopFire_Action(object sender, BehaviorParameterCollection parameters)
	{
		Controller.StopFire();
		return BehaviorResult.Success; 
	}

	private bool EnemyIsDead_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		if (ActorManager.Player != null)
		{
			return ActorManager.Player.Health.IsDead;
		}

		// A missing player counts as dead, which sends the soldier back to Idle.
		return true;
	}

	private bool NeedReload_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		// True for 0–3 rounds left in the clip.
		return Controller.Weapon.SelectedProjectile.ClipAmmo < 4;
	}

	private BehaviorResult Reload_Action(object sender, BehaviorParameterCollection parameters)
	{
		Action action = (Action)sender;
		// Reload is requested once on the first tick, then the action is Running while IsReloading
		// holds.
		if (!action.IsBegined)
		{ 
			Controller.Reload();
		}

		if (Controller.IsReloading)
		{
			return BehaviorResult.Running;
		}

		return BehaviorResult.Success;
	}

	private bool FireOnTarget_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		// Always true, so FireLoop runs on every pass.
		return true;
	}

	private bool Damaged_Condition(object sender, BehaviorParameterCollection parameters)
	{
		bool value = (bool)parameters["value"];
		if (value)
		{
			return Controller.IsDamaged;
		}
		else
		{
			return !Controller.IsDamaged; 
		}
	}


	private bool GoIfDamaged_Decoration(object sender, BehaviorParameterCollection parameters)
	{
		// On a one-sided cover with a direction, the side is -1 when the player's fire target is
		// on the GetSide side of the cover plane, else 1. If that differs from the animator's
		// cover direction, the soldier leaves, unless its cover manager has fewer than two covers.
		// This early return leaves IsDamaged set.
		if (!Controller.CurrentCover.TwoSide)
		{
			if (Controller.CurrentCover.Direction != CoverDirection.Empty)
			{
				int coverSide = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
				if (coverSide != Controller.AnimatorManager.CoverDirection.Value)
				{
					if (Controller.CurrentCover.Manager.Covers.Length < 2)
					{
						return false;
					}
					return true;
				}
			}
		}
		
		// Otherwise a pending hit is cleared here and leads to a move half the time.
		bool damaged = Controller.IsDamaged;
		Controller.IsDamaged = false;
		if (damaged)
		{
			return UnityEngine.Random.value < 0.5f;
		}
		return false;
	}

	TimeWatch _ChangeSideTW = new TimeWatch(); 
	private BehaviorResult CheckSide_Action(object sender, BehaviorParameterCollection parameters)
	{
		// While a turn is under way, returns Running until the one-second timer ends.
		if (_ChangeSideTW.IsEnabled)
		{
			if (_ChangeSideTW.IsOver)
			{
				_ChangeSideTW.End();
				return BehaviorResult.Success;
			}

			return BehaviorResult.Running;
		}

		// Only two-sided covers turn: if the player is on the other side, the animator direction
		// flips and the action waits one second.
		if (Controller.CurrentCover.TwoSide)
		{
			if (Controller.CurrentCover.Direction != CoverDirection.Empty)
			{
				int side = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
				if (side != Controller.AnimatorManager.CoverDirection.Value)
				{
					_ChangeSideTW.Begin(1.0f, false);
					Controller.AnimatorManager.CoverDirection.Value = side;
					return BehaviorResult.Running;
				}
				else
				{
					_ChangeSideTW.End();
				}
			}
		}

		return BehaviorResult.Success;
	}

	private bool CanFireEnemy_Condition(object sender, BehaviorParameterCollection parameters)
	{
		// Blocks firing only on a one-sided cover whose manager has more than two covers and when
		// the player is on the other side. With exactly two covers it still fires, and GoIfDamaged
		// would send the soldier away.
		if (!Controller.CurrentCover.TwoSide)
		{
			if (Controller.CurrentCover.Direction != CoverDirection.Empty)
			{
				if (Controller.CurrentCover.Manager.Covers.Length > 2)
				{
					int side = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
					if (side != Controller.AnimatorManager.CoverDirection.Value)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// These names both build the states and pick the DefaultState and ChangeState targets, so they
	/// must stay in step.
	/// </summary>
	public static class StateNames
	{
		public static string _Idle = "Idle";
		public static string _ChangeCover = "ChangeCover";
		public static string _Shoot = "Shoot";
	} 
}
