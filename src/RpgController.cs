/*
 * Drives the RpgMan enemy with RpgBehavior, an endless clip and a weapon spawn position updated by
 * hand after animation. Entering the lean state starts a FireDelay timer. When it runs out, the
 * weapon fires, and a second timer of the same length later clears the Fire animator flag.
 * StartFire starts the fire animation and aims at the player's cover, and OnAnimatorIK blends the
 * head look toward the weapon target.
 */
using UnityEngine;
using Skill.Framework;

public class RpgController : EnemyController
{
    public float TargetSmoothing = 1.0f;
    public float FireDelay = 0.5f;

    LerpSmoothing _LookWeight;
    RpgAnimatorManager _RpgAnimatorManager;
    TimeWatch _FireDelayTW;
    TimeWatch _BackDelayTW;

    public bool IsReloading { get; private set; }

    public override EnemyType Type
    {
        get { return EnemyType.RpgMan; }
    }

    protected override void Start()
    {
        base.Start();

        Behavior = new RpgBehavior() { Controller = this };

        // The spawn position is set in LateUpdate, which runs after this frame's animation, so
        // shots leave from the animated pose.
        Weapon.AutoUpdateSpawnPosition = false;
        Weapon.SelectedProjectile.InfinitClip = true;

        _RpgAnimatorManager = (RpgAnimatorManager)AnimatorManager;
        _RpgAnimatorManager.Run.Value = true;
    }

    protected override void Update()
    {
        if (!Global.IsGamePaused && !Health.IsDead)
        {
            if (ActorManager.Player != null)
            {
                if (IsInLeanState)
                {
                    // The two timers alternate while leaned: with FireDelay 0.5, the shot comes
                    // 0.5 s after leaning and the Fire flag clears at 1.0 s, while the look weight
                    // already eases back to 0 after the shot.
                    if (_FireDelayTW.IsEnabledAndOver)
                    {
                        _FireDelayTW.End();
                        Weapon.StartFire();

                        _BackDelayTW.Begin(FireDelay);
                        _LookWeight.Target = 0;
                    }
                    else if (_BackDelayTW.IsEnabledAndOver)
                    {
                        _BackDelayTW.End();
                        _RpgAnimatorManager.Fire.Value = false;
                    }
                }
            }
            _LookWeight.Update(SpeedSmoothing);
        }
        // The base update runs every frame, including while paused or dead.
        base.Update();
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        Weapon.UpdateSpawnPosition();
    }

    void OnAnimatorIK()
    {
        // Without a target, no look-at is set. The overall and body weights follow _LookWeight,
        // while head and eyes stay at full weight.
        if (Weapon.Target != null)
        {
            AnimatorManager.Animator.SetLookAtPosition(Weapon.Target.Value);
            AnimatorManager.Animator.SetLookAtWeight(_LookWeight.Current, _LookWeight.Current, 1, 1);
        }
    }

    public virtual void Reload()
    {
        if (!Health.IsDead)
        {
            _RpgAnimatorManager.Reload.Set();
            Weapon.RequestReload();

            // IsReloading stays set until EndReload clears it.
            IsReloading = true;
            EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Reloading);
        }
    }

    internal void StayIdle()
    {
        StopFire();
    }

    public override void EndReload()
    {
        base.EndReload();

        IsReloading = false;
    }

    public bool IsInLeanState { get; private set; }
    public override void LeanState(bool lean, float delay)
    {
        base.LeanState(lean, delay);
        if (!Health.IsDead)
        {
            // Only transitions act: leaving lean stops firing, and entering it starts the fire
            // delay and raises the look weight. For a dead actor, the flag is left unchanged.
            if (IsInLeanState && !lean)
            {
                StopFire();
            }
            else if (!IsInLeanState && lean)
            {
                // entering fire mode
                _FireDelayTW.Begin(FireDelay);
                _LookWeight.Target = 1.0f;
            }

            IsInLeanState = lean;
        }
    }

    public override void StopFire()
    {
        base.StopFire();
        _RpgAnimatorManager.Fire.Value = false;
    }

    public override void ReachedCover()
    {
        base.ReachedCover();
        // Arriving at a cover clears the IsFiring flag that StartFire set.
        IsFiring = false;
    }

    public bool IsFiring { get; private set; }
    public void StartFire()
    {
        if (!Health.IsDead)
        {
            // Fixed is set for stand-shoot covers and for centre-direction covers.
            _RpgAnimatorManager.Fixed.Value = CurrentCover.StandShoot || CurrentCover.Direction == CoverDirection.Center;
            _RpgAnimatorManager.Fire.Value = true;
            IsFiring = true;
            EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Killfirm);

            // Update the target only when firing.
            float distance = MathHelper.HorizontalDistance(transform.position, ActorManager.PlayerCover.transform.position);
            // The aim prefers the player cover's RpgPos. Otherwise, the height above the cover
            // blends from 0.2 toward 1 when crouched or 1.5 otherwise, by distance / 10 clamped to
            // 1: 5 m from a crouched cover gives 0.6.
            if (ActorManager.PlayerCover.RpgPos != null)
            {
                Weapon.Target = ActorManager.PlayerCover.RpgPos.position;
            }
            else
            {
                Weapon.Target = ActorManager.PlayerCover.transform.position + new Vector3(0, Mathf.Lerp(0.2f, ActorManager.PlayerCover.Posture == Posture.Crouched ? 1 : 1.5f, distance / 10), 0);
            }
        }
    }
}
