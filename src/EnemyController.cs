/*
 * Drives an enemy that moves between covers, fires from them and reacts to damage and death.
 * SwitchTo claims a cover and builds a NavMesh path. Each frame GoTowardCover walks the path's
 * corners until StickToCover snaps the enemy into place, and ReachedCover then settles its
 * posture. Cover ownership lives in each Cover's Actor field, kept in step by CurrentCover and
 * read by SelectNewCover to find free covers. Death plays dialog and awards score at once, and the
 * body's physics and collider are switched off two seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Skill.Framework;
using Skill.Framework.Weapons;
using Skill.Framework.Behaviors;
using Skill.Framework.Managers;
using Skill.Framework.IO;
using Skill.Framework.Audio;

public abstract class EnemyController : Controller, IActor, IEnemy
{
	public GameObject[] WeaponPrefabs;
	public Transform Head;
	public CoverManager Covers;

	public float Speed = 3f;
	public float SpeedSmoothing = 3f;
	public float RotationSpeed = 150;

	public bool IsDamaged { get; set; }
	
	public Weapon Weapon { get; private set; }
	

	/// <summary>
	/// Written only through CurrentCover, which keeps the cover's Actor field in step.
	/// </summary>
	Cover _CurrentCover;
	NavMeshPath _Path;
	/// <summary>
	/// Index of the path corner being walked toward; -1 means no usable path.
	/// </summary>
	int _PathIndex;
	/// <summary>
	/// Smoothed speed: GoTowardCover sets its target to Speed, ReachedCover sets it to zero, and
	/// Update advances it by SpeedSmoothing each frame.
	/// </summary>
	protected LerpSmoothing _Speed;
	
	public virtual bool FastMover { get { return true; } }

	public Cover CurrentCover
	{
		get{ return _CurrentCover; }
		// Releases the old cover and claims the new one, so a cover whose Actor is null counts as
		// free in SelectNewCover; assigning the same cover again does nothing.
		private set{
			
			if(_CurrentCover != value)
			{
				if(_CurrentCover != null)
				{
					_CurrentCover.Actor = null;
				}
				
				_CurrentCover = value;

				if(_CurrentCover != null)
				{
					_CurrentCover.Actor = this;
				}

			}
		}
	}
	
	/// <summary>
	/// The corner currently aimed at, or the enemy's own position when the index is out of range,
	/// as after a failed path (-1).
	/// </summary>
	protected Vector3 TargetPath
	{
		get{
			if(_PathIndex >= 0 && _PathIndex < _Path.corners.Length)
			{
				return _Path.corners[_PathIndex];
			}
			return transform.position;
		}
	}
	


	public EnemyAnimatorManager AnimatorManager { get; private set; }
	
	/// <summary>
	/// Standing height captured once in GetReferences; UpdateCollider scales from it.
	/// </summary>
	float _ColliderHeight;
	CapsuleCollider _Collider;
	/// <summary>
	/// While enabled, LateUpdate slides the enemy back onto its cover.
	/// </summary>
	TimeWatch _BackToCoverTW;
	
	protected Vector3 _HeadPosition;
	public Vector3 FireTarget { get; private set; }

	
	protected override void Start()
	{
		base.Start();
		
		
		// Integer Range excludes the maximum, so PersonId is 0 to 3; it is passed to every
		// EnemyDialog call.
		PersonId = UnityEngine.Random.Range(0, 4);
		_Path = new NavMeshPath();

		
		if(WeaponPrefabs != null)
		{
			// One prefab is picked at random, instantiated and picked up into the inventory, and
			// its Weapon component becomes this enemy's weapon.
			GameObject weaponObj = GameObject.Instantiate(WeaponPrefabs[UnityEngine.Random.Range(0,WeaponPrefabs.Length)]);
			InventoryItem item = weaponObj.GetComponent<InventoryItem>();			
			
			_Inventory.Pickup(item);
			
			Weapon = weaponObj.GetComponent<Weapon>();
			Weapon.ThrowCurveProjectilesOnTarget = true;

		}


		_KillSoundTW.Begin(1.5f);

		Health.MaxHealth = Health.InitialHealth =  GameController.Instance.GetEnemyHealth(Health.InitialHealth);

		Health.Restore(1);

		// Damage grows by 10% per wave: at wave 3 a 20-damage projectile deals 20 + 20 × 0.3 = 26.
		Weapon.SelectedProjectile.InstantHitDamage += Weapon.SelectedProjectile.InstantHitDamage * (EnemySpawnerFeed.Instance.WaveNumber * 0.1f);
	}


	protected override void GetReferences()
	{
		base.GetReferences();

		AnimatorManager = GetComponent<EnemyAnimatorManager>();
		
		_Collider = GetComponent<CapsuleCollider>();
		_ColliderHeight = _Collider.height;

		_Inventory = GetComponent<Inventory>();	

		Audio = GetComponent<AudioSource>();

		_PitchListener = GetComponent<PitchListener>();

	}

	protected override void HookEvents()
	{
		base.HookEvents();

		Events.Damage += Events_Damage;
		

	}

	protected override void UnhookEvents()
	{
		base.UnhookEvents();

		Events.Damage -= Events_Damage;
		
	}

	/// <summary>
	/// IsDamaged is set on every hit and nothing in this class clears it; the pain line is skipped
	/// when the hit was fatal.
	/// </summary>
	void Events_Damage (object sender, DamageEventArgs args)
	{
		IsDamaged = true;

		if(!Health.IsDead)
		{
			EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Pain);
		}

	}

		
	public float DeadTime { get; private set; }


	protected override void Events_Die (object sender, EventArgs e)
	{

		if(_PitchListener != null)
		{
			_PitchListener.enabled = false;
		}
		

		
		DeadTime = Time.time;
		base.Events_Die(sender, e);		

		StopFire();

		// Integer Range(1,10) gives 1 to 9, so Dead is never 0 after death.
		AnimatorManager.Dead.Value = UnityEngine.Random.Range(1,10);

		EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Dead);
		//nameのdialog
		IActor enemy = ActorManager.GetRandomAliveEnemy();
		
		if(enemy != null)
		{

			EnemyDialog.Instance.Play(enemy.Audio, enemy.PersonId, EnemyDialogType.Names);			

		}

	
		// XP is withheld when the last damage type was 1, while score is still awarded.
		int xp = Statics.GetXp(Type);

		if(Health.LastDamageType == 1)
		{
			xp = 0;
		}

		if(GameController.Instance != null)
			GameController.Instance.AddDeadBudy(Statics.GetScore(Type), xp);
		
		GameEvents.RaiseEnemyKilled(this);


		// Frees the cover for other enemies.
		CurrentCover = null;
		
		_DisableColliderTW.Begin(2);
	}
	
	public abstract EnemyType Type { get; }

	TimeWatch _KillSoundTW;
	TimeWatch _DisableColliderTW;

	Inventory _Inventory;

	protected override void Update()
	{
		// The else branch runs both when dead and when paused, but its timer is started only by
		// death.
		if(!Global.IsGamePaused && !Health.IsDead)
		{
			
			if(_KillSoundTW.IsEnabledAndOver)
			{
				_KillSoundTW.End();
				EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Killfirm);
			}
			
			_Speed.Update(SpeedSmoothing);			
			
			Behavior.Update();
			
			

			// In a standing cover and not moving or switching, every type except MmgMan turns
			// toward the player at up to RotationSpeed degrees per second.
			if(CurrentCover != null && Type != EnemyType.MmgMan	 && CurrentCover.Direction ==CoverDirection.Standing && !AnimatorManager.Run.Value  && !IsSwitchingCover && ActorManager.Player != null)
			{
				Vector3 direction = ActorManager.Player.transform.position - transform.position;
				direction.y = 0;				
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), RotationSpeed * Time.deltaTime);				
			}
			
			
		}
		else
		{
			if(_DisableColliderTW.IsEnabledAndOver)
			{
				_DisableColliderTW.End();

				// Freezes the body and removes its collider before ActorManager processes dead
				// bodies.
				_Rigidbody.isKinematic = true;
				_Rigidbody.useGravity = false;

				_Collider.enabled = false;
				ActorManager.DestroyDeadBodies();
			}
		}
		
		base.Update();
		
	}
	
	protected virtual void LateUpdate()
	{
		_HeadPosition = Head.position;
		
		FireTarget = _HeadPosition;
		
		// The slide runs at a fifth of Speed, 0.6 units per second with the default 3; in the
		// frame the timer ends, the enemy still moves once.
		if(_BackToCoverTW.IsEnabled)
		{
			if(_BackToCoverTW.IsOver)
			{
				_BackToCoverTW.End();
			}

			if(CurrentCover != null)
			{
				transform.position = Vector3.MoveTowards(transform.position, CurrentCover.transform.position, Time.deltaTime * Speed * 0.2f);				
			}
			

		}
		
	}
	
	/// <summary>
	/// Ignored once dead; SwitchTo cancels a running slide.
	/// </summary>
	public void BackToCover(float time)
	{
		if(!Health.IsDead)
		{
			_BackToCoverTW.Begin(time);
		}
	}
	
	
	/// <summary>
	/// Shared by all enemies and cleared at the start of every SelectNewCover call; only a single
	/// element is returned, never the lists.
	/// </summary>
	static List<Cover> _EmptyCovers = new List<Cover>(20);
	static List<Cover> _EmptyNCovers = new List<Cover>(20);
	
	/// <summary>
	/// A set StartCover is handed out once and then cleared. Otherwise free Standing covers are
	/// preferred never by GrenadeMan or RpgMan, always by MmgMan, and by others with the area's
	/// FreeCoverChance. Failing that it picks a random free non-standing cover, then any free
	/// standing one, and returns null when every cover is taken.
	/// </summary>
	public virtual Cover SelectNewCover()
	{
		_EmptyCovers.Clear();
		_EmptyNCovers.Clear();
		
		if(Covers.StartCover != null)
		{
			Cover ret = Covers.StartCover;
			Covers.StartCover = null;
			return ret;
		}
		
		foreach(var c in Covers.Covers)
		{
			if(c.Actor == null)
			{
				if(c.Direction == CoverDirection.Standing)
				{
					_EmptyNCovers.Add(c);
				}
				else
				{
					_EmptyCovers.Add(c);
				}
			}
		}

		AreaData areaData = Database.GetSelectedItem(ItemType.Area) as AreaData;
		

		if(_EmptyNCovers.Count > 0 && Type != EnemyType.GrenadeMan && Type != EnemyType.RpgMan)
		{

			if(Type == EnemyType.MmgMan || UnityEngine.Random.value < areaData.FreeCoverChance)
			{
				return _EmptyNCovers[UnityEngine.Random.Range(0,_EmptyNCovers.Count)];
			}

		}
		
		if(_EmptyCovers.Count > 0)
		{
			return _EmptyCovers[UnityEngine.Random.Range(0,_EmptyCovers.Count)];
		}
		
		if(_EmptyNCovers.Count > 0)
		{
			return _EmptyNCovers[UnityEngine.Random.Range(0,_EmptyNCovers.Count)];
		}
		
		return null;
		
	}
	
	
	/// <summary>
	/// Snaps the enemy within 2 units and _TargetPath within 1 unit onto the NavMesh over all areas
	/// (mask -1). An infinite x counts as a failed sample and gives -1; a computed path restarts
	/// the walk at corner 0.
	/// </summary>
	public void UpdatePath()
	{
		NavMeshHit nhit ;
		if(NavMesh.SamplePosition(transform.position, out nhit, 2, -1))
		{
			Vector3 from = nhit.position;
			
			NavMesh.SamplePosition(_TargetPath, out nhit, 1, -1);
			
			Vector3 to = nhit.position;
			
			if(!float.IsInfinity(to.x))
			{

				if(NavMesh.CalculatePath(from, to, -1, _Path))
				{
					_PathIndex = 0;
				}
			}
			else
			{
				_PathIndex = -1;
			}
			
		}
		else
		{
			_PathIndex = -1;
		}
		
	}
	

	
	public bool IsSwitchingCover { get; private set; }
	
	/// <summary>
	/// Order matters: the side and collider are judged against the old cover before CurrentCover is
	/// replaced, and the path is built only after _TargetPath is set.
	/// </summary>
	public virtual void SwitchTo(Cover cover)
	{
		
		IsSwitchingCover = true;
		
		if(CurrentCover != null)
		{
			// Left when the new cover lies on the positive side of the old cover's plane,
			// otherwise Right; this decides which side leads in GoTowardCover.
			AnimatorManager.CoverDirection.Value = CurrentCover.Plane.GetSide(cover.transform.position) ? (int)CoverDirection.Left : (int)CoverDirection.Right;
		}

		if(CurrentCover != null)
		{
			// Stays standing if either cover is standing; it crouches only when moving between two
			// crouched covers.
			if(CurrentCover.Posture == Posture.Standing || cover.Posture == Posture.Standing)
			{
				UpdateCollider(Posture.Standing);
			}
			else
			{
				UpdateCollider(Posture.Crouched);
			}
		}
		else
		{
			UpdateCollider(Posture.Standing);
		}

		CurrentCover = cover;		
		
		_TargetPath = cover.transform.position;
		
		UpdatePath();

		AnimatorManager.Run.Value = true;
		
		StopFire();
		
		_BackToCoverTW.End();
		
	}

	
	PitchListener _PitchListener;
	bool _ReachedCover;
	
	/// <summary>
	/// Returns true only on reaching the final corner. With forward, or a Standing direction, the
	/// enemy faces the path; otherwise its right or left side leads, as set in SwitchTo.
	/// </summary>
	public virtual bool GoTowardCover(bool forward, float smoothingFactor)
	{
		
		// A failed path (index -1) is asked for again, and the old corners are not walked.
		if(_PathIndex < 0 || _Path.corners == null || _Path.corners.Length == 0)
		{

		
			UpdatePath();
			if(_PathIndex < 0 || _Path.corners == null || _Path.corners.Length == 0)
			{
				return false;
			}
		}
		
		
		
		// Tells ReachedCover that movement happened, so it applies the cover's posture.
		_ReachedCover = true;
		_Speed.Target = Speed;
		
		Vector3 target = _Path.corners[_PathIndex];
		Vector3 direction = target - base.transform.position;
		float distance = MathHelper.NormalizeAndMagnitude(ref direction);
		float movement = _Speed.Current * Time.deltaTime;
		
		//check current target
		while(distance < 0.5f)
		{
			_PathIndex++;
			if(_PathIndex < _Path.corners.Length)
			{
				
				target = _Path.corners[_PathIndex];
				direction = target - base.transform.position;		
				direction.y = 0;
				distance = MathHelper.NormalizeAndMagnitude(ref direction);

			}
			else
			{
				_PathIndex = _Path.corners.Length-1;
				break;

			}
		}
		direction.y = 0;
		float angle = 0;

		
		if(forward || AnimatorManager.CoverDirection.Value == (int)CoverDirection.Standing)
		{
			
			//rotation
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), RotationSpeed * Time.deltaTime);
			
			angle = Mathf.Abs(Vector3.Angle(transform.forward, direction));
			
		}
		else if(AnimatorManager.CoverDirection.Value == (int)CoverDirection.Right)
		{
			
			transform.right = Vector3.RotateTowards(transform.right, new Vector3(direction.x, 0, direction.z).normalized, RotationSpeed * Time.deltaTime * Mathf.Deg2Rad, 1); 
			
			angle = Mathf.Abs(Vector3.Angle(transform.right, direction));
			
		}
		else if(AnimatorManager.CoverDirection.Value == (int)CoverDirection.Left)
		{
			
			Vector3 left = -transform.right;
			left = Vector3.RotateTowards(left, new Vector3(direction.x, 0,direction.z).normalized, RotationSpeed * Time.deltaTime  * Mathf.Deg2Rad, 1);
			transform.right = -left;
			
			angle = Mathf.Abs(Vector3.Angle(left, direction));
		}
				
		//if same direction
		if(angle < 45)
		{
			//position
			transform.position = Vector3.MoveTowards(transform.position, target, movement);
		}

		float d = Vector3.Distance(target, transform.position);
		// Within 0.1 of the final corner the enemy snaps to the cover and the move ends.
		if(d < .1f && _PathIndex == _Path.corners.Length-1)
		{
			StickToCover();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// With no cover it falls back to Right and Standing; with a cover it places the enemy exactly
	/// on it, facing ActorDirection.
	/// </summary>
	protected virtual void StickToCover()
	{

		
		if(CurrentCover != null)
		{
			AnimatorManager.CoverDirection.Value = (int)CurrentCover.Direction;
			AnimatorManager.Posture.Value = (int)CurrentCover.Posture;
		}
		else
		{
			AnimatorManager.CoverDirection.Value = (int)CoverDirection.Right;
			AnimatorManager.Posture.Value = (int)Posture.Standing;
		}
		
		AnimatorManager.Run.Value = false;
		

		if(CurrentCover != null)
		{
			transform.rotation = Quaternion.LookRotation(CurrentCover.ActorDirection);
			transform.position = CurrentCover.transform.position;
		}
		
		IsSwitchingCover = false;
	}
	
	/// <summary>
	/// Empty virtual hooks that subclasses may override.
	/// </summary>
	public virtual void EndReload()
	{

	}
	
	public virtual void LeanState(bool lean, float delay)
	{
		
	}
	
	/// <summary>
	/// Posture is applied only if GoTowardCover ran since the last call; either way the speed
	/// target drops to zero, the flag resets and fire stops.
	/// </summary>
	public virtual void ReachedCover()
	{
		if(_ReachedCover)
		{
			//posture
			if(AnimatorManager != null)
			{
				AnimatorManager.CoverDirection.Value = (int)CurrentCover.Direction;
			}

			UpdateCollider(CurrentCover.Posture);

		}
		_Speed.Target = 0;		
		_ReachedCover = false;
		
		StopFire();
		
	}
	
	
	public virtual void StopFire()
	{
		Weapon.StopFire();
	}
	
	/// <summary>
	/// Crouched uses 75% of the standing height, so 2 becomes 1.5 with center 0.75; any posture
	/// other than Crouched or Standing keeps the height. The center is always half the height,
	/// keeping the capsule's base at the transform.
	/// </summary>
	public void UpdateCollider(Posture posture)
	{

		if(_Collider != null)
		{
			if(posture == Posture.Crouched)
			{
				_Collider.height = _ColliderHeight * 0.75f;
			}
			else if(posture == Posture.Standing)
			{
				_Collider.height = _ColliderHeight;
			}
			
			_Collider.center = new Vector3(0,_Collider.height * 0.5f,0);

		}

		

	}
	
	
	public AudioSource Audio { get; private set; }
	
	public int PersonId { get; private set; }

	Transform IActor.transform {
		get {
			return transform;
		}
	}
	
	Skill.Framework.Health IActor.Health
	{
		get{
			return Health;
		}
	}
	
	/// <summary>
	/// Destination of the current move, set by SwitchTo and read by UpdatePath; TargetPath gives
	/// the next corner instead.
	/// </summary>
	Vector3 _TargetPath;
}
