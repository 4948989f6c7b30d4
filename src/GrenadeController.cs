/*
 * Grenade enemy that plugs a GrenadeBehavior into the shared enemy controller. ThrowGrenade starts
 * the throw animation, Throw fires the weapon at the player's cover, and StartGrenade and
 * EndGrenade switch the collider to standing and back to the cover's posture.
 */
using UnityEngine;
using System;
using Skill.Framework;
using Skill.Framework.Behaviors;
using Skill.Framework.Weapons;
using Skill.Framework.Modules;
using Skill.Framework.Audio;

public class GrenadeController : EnemyController { 


	public override EnemyType Type {
		get {
			return EnemyType.GrenadeMan;
		}
	}
	
	DelayRender _WPDelayRender;

	protected override void Start()
	{
		base.Start();
		
		Behavior = new GrenadeBehavior(){ Controller = this};
		
		_WPDelayRender = Weapon.GetComponent<DelayRender>();
	}
	

	
	internal void StayIdle()
	{
		StopFire();
		
		AnimatorManager.CoverDirection.Value = (int)CoverDirection.Standing;
	}
	
	public void Throw()
	{
		// Fires only at a living player who is in cover, aiming at that cover's position.
		if(ActorManager.Player != null && !Health.IsDead && ActorManager.Player.CurrentCover != null)
		{
			

			Weapon.Target = ActorManager.PlayerCover.transform.position;
			
			Weapon.StartFire();
			
			// The weapon's DelayRender gets a 1.5 second delay and is rescheduled after firing
			// starts.
			_WPDelayRender.Delay = 1.5f;

			_WPDelayRender.Reschedule();

		}
	}
	
	public bool IsThrowingGrenade { get; private set; }
	
	internal void ThrowGrenade()
	{
		if(!Health.IsDead)
		{
			IsThrowingGrenade = true;
			
			((GrenadeAnimatorManager)AnimatorManager).Throw.Set();
			
			EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.AttackGrenade);
		}
	}
	
	internal void StartGrenade()
	{
		UpdateCollider (Posture.Standing);
	}
	
	internal void EndGrenade()
	{
		IsThrowingGrenade = false;
		if(CurrentCover != null)
		{
			UpdateCollider(CurrentCover.Posture);
		}
	}
	
}
