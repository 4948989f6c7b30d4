/*
 * Drives the ShotgunMan enemy with ShotGunBehavior. Start seeds the smoothed aim point at a random
 * player cover. While IsInLeanState is true, and at most once per UpdateInterval, Update retargets
 * to the player's fire target and checks line of sight; every live frame it eases the aim and
 * copies it to Weapon.Target. LeanUp, LeanDown and StayIdle set the animator's lean and cover
 * parameters and the hit collider, StartFire fires at the smoothed point, and OnAnimatorIK turns
 * the look toward it.
 */
using UnityEngine;
using Skill.Framework;

public class ShotGunController : EnemyController
{
    public float TargetSmoothing = 1.0f;
    public float UpdateInterval = 0.2f;

    LerpSmoothing3D _Target;
    LerpSmoothing _LookWeight;
    SoldierAnimatorManager _SoldierAnimatorManager;
    TimeWatch _LostPlayerTW;
    TimeWatch _SeePlayerTW;
    TimeWatch _UpdateTW;

    public bool IsReloading { get; private set; }

    public override EnemyType Type
    {
        get { return EnemyType.ShotgunMan; }
    }

    protected override void Start()
    {
        base.Start();

        Behavior = new ShotGunBehavior() { Controller = this };

        Weapon.AutoUpdateSpawnPosition = false;
        Weapon.SelectedProjectile.InfinitClip = true;

        _SoldierAnimatorManager = (SoldierAnimatorManager)AnimatorManager;

        // The player cover list must be non-empty here; the random pick gives an initial aim
        // before the first retarget.
        Cover[] covers = LocationHost.CurrentLocation.PlayerCovers.Covers;
        _Target.Reset(covers[Random.Range(0, covers.Length)].transform.position);
    }

    protected override void Update()
    {
        if (!Global.IsGamePaused)
        {
            if (!Health.IsDead)
            {
                if (ActorManager.Player != null)
                {
                    if (_UpdateTW.IsOver)
                    {
                        if (IsInLeanState)
                        {
                            // Restarting the timer only inside the lean branch limits retargeting
                            // to once per UpdateInterval, 0.2 s by default.
                            _UpdateTW.Begin(UpdateInterval);

                            // Check for line of fire
                            Vector3 direction = (ActorManager.PlayerFireTarget - _HeadPosition).normalized;
                            // The linecast starts 2.5 units along the aim from the head, so
                            // obstacles within that first stretch don't block the line of fire.
                            Vector3 beyound = _HeadPosition + direction * 2.5f;

                            // If not closed, our line of fire is ok
                            var collisions = Physics.Linecast(beyound, ActorManager.PlayerFireTarget, Layers.Collision);
                            if (!collisions)
                            {
                                // A clear line restarts a 3 s sight window.
                                _SeePlayerTW.Begin(3f);
                            }

                            _Target.Target = ActorManager.PlayerFireTarget;

                            // Inside the sight window, the lost-sight timer is cancelled. Once the
                            // window lapses, a 10 s timer starts unless one is already running,
                            // and StartFire reacts when it has run out.
                            if (_SeePlayerTW.IsEnabledButNotOver)
                            {
                                _LostPlayerTW.End();
                            }
                            else if (!_LostPlayerTW.IsEnabled)
                            {
                                _LostPlayerTW.Begin(10f);
                            }
                        }
                    }
                    // Smoothing continues every live frame between retargets, so the aim glides
                    // toward the last fire target taken.
                    _Target.Update(TargetSmoothing);
                    Weapon.Target = _Target.Current;
                }
            }
            else
            {
                // Once dead, the look weight fades to zero.
                _LookWeight.Target = 0;
            }

            _LookWeight.Update(SpeedSmoothing);
        }
        base.Update();
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();

        // The spawn position follows the pose animated this frame, since LateUpdate runs after
        // animation.
        Weapon.UpdateSpawnPosition();
    }

    void OnAnimatorIK()
    {
        Vector3 target = _Target.Current;
        // The look point keeps the target's height above the weapon spawn point but measures it
        // from the actor's feet: a target y of 2.0, a spawn y of 1.4 and feet at 0 give 0.6.
        float height = target.y - Weapon.SelectedProjectile.SpawnPosition.y;
        target.y = transform.position.y + height;

        AnimatorManager.Animator.SetLookAtPosition(target);
        // The overall, body and head weights follow _LookWeight; the eyes stay at 1.
        AnimatorManager.Animator.SetLookAtWeight(_LookWeight.Current, _LookWeight.Current, _LookWeight.Current, 1);
    }

    public void LeanUp()
    {
        // IsInLeanState is cleared here (and set in LeanDown) until the lean state's EnemyLean
        // callback reports the move done, which the behavior's Lean action waits for; so it holds
        // while the actor is leaned out.
        _SoldierAnimatorManager.Lean.Value = (int)CurrentCover.LeanPosture;
        IsInLeanState = false;
        _LookWeight.Target = 1.0f;
        UpdateCollider(CurrentCover.LeanPosture);
    }

    public void LeanDown()
    {
        _SoldierAnimatorManager.Lean.Value = 0;
        IsInLeanState = true;
        _LookWeight.Target = 0.0f;
        // The collider goes back to the cover's base Posture.
        UpdateCollider(CurrentCover.Posture);
    }

    public virtual void Reload()
    {
        if (!Health.IsDead)
        {
            _SoldierAnimatorManager.Reload.Set();
            Weapon.RequestReload();

            // IsReloading stays set until EndReload clears it.
            IsReloading = true;
            EnemyDialog.Instance.Play(Audio, PersonId, EnemyDialogType.Reloading);
        }
    }

    protected override void StickToCover()
    {
        base.StickToCover();
        // Sticking to a cover always resets Lean to 0.
        _SoldierAnimatorManager.Lean.Value = 0;
    }

    internal void StayIdle()
    {
        StopFire();
        // Idling stops fire and sets the animator to the Standing cover direction with no lean.
        AnimatorManager.CoverDirection.Value = (int)CoverDirection.Standing;
        _SoldierAnimatorManager.Lean.Value = 0;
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

        // Here the flag takes the requested value directly, whereas LeanUp and LeanDown set the
        // opposite value.
        IsInLeanState = lean;
    }

    public override void StopFire()
    {
        base.StopFire();
        _SoldierAnimatorManager.Fire.Value = false;
    }

    public void StartFire()
    {
        if (!Health.IsDead)
        {
            Weapon.Target = _Target.Current;
            _SoldierAnimatorManager.Fire.Value = true;
            Weapon.StartFire();

            // The cannot-see line plays once for each run-out of the 10 s timer, which is ended
            // here.
            if (_LostPlayerTW.IsEnabledAndOver)
            {
                EnemyDialog.Instance.PlayICanNotSeeHim(Audio);
                _LostPlayerTW.End();
            }
        }
    }
}
