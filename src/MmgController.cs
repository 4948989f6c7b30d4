/*
 * Drives an enemy that sweeps its weapon's aim along the player's row of covers. Start installs
 * the behavior, gives the weapon an infinite clip and turns off its automatic spawn-position
 * update. While IsFiring, Update moves the aim from _CurrentWeaponTarget toward _FinalWeaponTarget
 * at TargetSpeed, holding it FireHeight above the player's feet. When the aim gets within 0.1 of
 * the end point, Update picks a new sweep. OnAnimatorIK turns the head toward the aim using a
 * smoothed weight. StartFire and LookAtEnemy raise that weight, Reload lowers it and death clears
 * it.
 */
using Skill.Framework;
using System;
using UnityEngine;

public class MmgController : EnemyController
{
    /// <summary>
    /// Smoothed look-at weight: its target is 1 while firing or looking at the player and 0 during
    /// a reload, and it is reset to 0 on death.
    /// </summary>
    private LerpSmoothing _LookWeight;
    private MmgAnimatorManager _MmgAnimatorManager;
    private Vector3 _FinalWeaponTarget;
    private Vector3 _CurrentWeaponTarget;
    /// <summary>
    /// Flipped on every SwitchWeaponTarget call, so successive sweeps around the player's cover
    /// alternate direction.
    /// </summary>
    private bool _LeftCover;

    public float TargetSpeed = 1;
    public float FireHeight = 1.2f;
    public float LookOffset = 45;

    public bool IsReloading { get; private set; }
    public override EnemyType Type { get { return EnemyType.MmgMan; } }
    public override bool FastMover { get { return false; } }

    protected override void Start()
    {
        base.Start();

        Behavior = new MmgBehavior() { Controller = this };

        // LateUpdate refreshes the spawn position instead, after the base late update has run.
        Weapon.AutoUpdateSpawnPosition = false;
        Weapon.SelectedProjectile.InfinitClip = true;

        _MmgAnimatorManager = (MmgAnimatorManager)AnimatorManager;
    }

    protected override void Update()
    {
        if (!Global.IsGamePaused && !Health.IsDead)
        {
            _LookWeight.Update(SpeedSmoothing, false);

            if (IsFiring)
            {
                // At the end of a sweep, the aim restarts at the row end nearest the old end point
                // and heads for the other end, so it bounces between the row's ends.
                if (MathHelper.HorizontalDistance(_FinalWeaponTarget, _CurrentWeaponTarget) < 0.1f)
                {
                    OldSwitchWeaponTarget(false);
                }

                _CurrentWeaponTarget = Vector3.MoveTowards(_CurrentWeaponTarget, _FinalWeaponTarget, Time.deltaTime * TargetSpeed);
                // Height is rewritten every frame to follow the player, and the end point gets the
                // same y so MoveTowards travels only horizontally.
                _CurrentWeaponTarget.y = ActorManager.Player.transform.position.y + FireHeight;
                _FinalWeaponTarget.y = _CurrentWeaponTarget.y;
                Weapon.Target = _CurrentWeaponTarget;
            }
        }

        base.Update();
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        Weapon.UpdateSpawnPosition();
    }

    private void OnAnimatorIK()
    {
        if (Weapon.Target.HasValue)
        {
            Vector3 lookDir = _CurrentWeaponTarget - transform.position;
            lookDir.y = 0;

            float look_angle = MathHelper.HorizontalAngle(lookDir);
            // The horizontal direction to the aim is turned by LookOffset degrees (45 by default)
            // about the vertical axis.
            look_angle += this.LookOffset;

            lookDir = Quaternion.Euler(0, look_angle, 0) * Vector3.forward;

            // The look point sits at the aim's horizontal distance along the turned direction. Its
            // height is the actor's y plus the aim's height above the muzzle: aim y 2.2 with
            // muzzle y 1.5 gives actor y + 0.7.
            Vector3 targetWithoutJump = transform.position + (lookDir * MathHelper.HorizontalDistance(transform.position, _CurrentWeaponTarget));
            float jumpAmount = _CurrentWeaponTarget.y - Weapon.SelectedProjectile.SpawnPosition.y;
            targetWithoutJump.y = transform.position.y + jumpAmount;

            AnimatorManager.Animator.SetLookAtPosition(targetWithoutJump);
            // One weight drives the overall, body and head look-at weights, and a clamp of 1
            // limits the motion the most.
            AnimatorManager.Animator.SetLookAtWeight(_LookWeight.Current, _LookWeight.Current, _LookWeight.Current, 1);
        }
    }

    

    public virtual void Reload()
    {
        if (!Health.IsDead)
        {
            _MmgAnimatorManager.Reload.Set();
            Weapon.RequestReload();
            IsReloading = true;
            EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Reloading);
            
            // Drops the head look toward zero for the duration of the reload.
            _LookWeight.Target = 0f;
        }
    }

    internal void StayIdle()
    {
        this.StopFire();
    }

    public override void StopFire()
    {
        IsFiring = false;
        base.StopFire();
    }

    public override void EndReload()
    {
        base.EndReload();
        IsReloading = false;
    }

    public bool IsFiring { get; private set; }

    public void StartFire()
    {
        if (!Health.IsDead)
        {
            // The dialog plays only when firing starts, not on repeated calls while already
            // firing.
            if (!this.IsFiring)
            {
                EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Killfirm);
            }
            IsFiring = true;
            _LookWeight.Target = 1f;
            Weapon.StartFire();
        }
    }

    public override void SwitchTo(Cover cover)
    {
        base.SwitchTo(cover);
        UpdateCollider(Posture.Standing);
    }

    /// <summary>
    /// Aims across up to three covers around the player's current cover. With 5 covers and the
    /// player at index 2, the left pass runs from 1 to 3 and the right pass runs from 3 to 1. At
    /// index 0, the left pass runs from 0 to 2.
    /// </summary>
    private void SwitchWeaponTarget(bool farthestToPlayer)
    {
        //__________________________________________0________________1
        // -----------###########--------------- | ---------------------
        //                      |before  after  |
        Cover[] covers = LocationHost.CurrentLocation.PlayerCovers.Covers;

        _LeftCover = !_LeftCover;
        var index = Array.IndexOf(covers, ActorManager.Player.CurrentCover);

        // If the player is not in a listed cover, the whole row is swept instead.
        if (index >= 0)
        {
            var before = index;
            var after = index;

            if (_LeftCover)
            {
                before = Mathf.Max(0, index - 1);
                after = Mathf.Min(covers.Length - 1, before + 2);
            }
            else
            {
                before = Mathf.Min(covers.Length - 1, index + 1);
                after = Mathf.Max(0, before - 2);
            }

            _CurrentWeaponTarget = covers[before].transform.position;
            _FinalWeaponTarget = covers[after].transform.position;
        }
        else
        {
            OldSwitchWeaponTarget(farthestToPlayer);
        }
    }


    /// <summary>
    /// Uses the row's two end covers, each raised 0.5. With farthestToPlayer true, the aim starts
    /// at the end farther from the player and moves toward the nearer end.
    /// </summary>
    private void OldSwitchWeaponTarget(bool farthestToPlayer)
    {
        Cover[] covers = LocationHost.CurrentLocation.PlayerCovers.Covers;

        Vector3 start = covers[0].transform.position;
        Vector3 end = covers[covers.Length - 1].transform.position;

        Vector3 target = start;

        if (farthestToPlayer)
        {
            target = ActorManager.Player.transform.position;
        }
        else
        {
            target = _FinalWeaponTarget;
        }

        float fromStart = Vector3.Distance(start, target);
        float fromEnd = Vector3.Distance(end, target);


        Vector3 current = start;
        Vector3 final = end;

        if (farthestToPlayer)
        {
            if (fromStart > fromEnd)
            {
                current = start;
                final = end;
            }
            else
            {
                current = end;
                final = start;
            }
        }
        else if (fromStart > fromEnd)
        {
            current = end;
            final = start;
        }
        else
        {
            current = start;
            final = end;
        }


        current.y += 0.5f;
        final.y += 0.5f;


        _CurrentWeaponTarget = current;
        _FinalWeaponTarget = final;
    }

    public void LookAtEnemy()
    {
        _LookWeight.Target = 1f;
        SwitchWeaponTarget(true);
        // Sets the target at once, so OnAnimatorIK starts turning the head before any firing.
        Weapon.Target = _CurrentWeaponTarget;
    }

    protected override void Events_Die(object sender, System.EventArgs e)
    {
        // Clears the look weight instantly rather than letting it smooth down.
        _LookWeight.Reset(0);
        base.Events_Die(sender, e);
    }

    public bool NeedReload
    {
        get
        {
            return this.Weapon.SelectedProjectile.ClipAmmo < 5;
        }
    }
}
