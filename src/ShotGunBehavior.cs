/*
 * Drives an AI actor through the same Idle, ChangeCover and Shoot states, with a more detailed
 * Shoot sequence. Shoot reloads only when ammo is low, then leans up. It runs a loop of at most
 * three bursts: each needs a living player, more than three rounds, and a line of fire from the
 * current cover. A burst holds the trigger about 0.1 s and waits about a second. After the loop
 * the actor leans down, may leave cover after damage or when the player is on the wrong side, and
 * turns on two-sided covers. Several checks read cover geometry through Controller.CurrentCover.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;

public class ShotGunBehavior : BehaviorTree
{

    #region State Methods

    public override string DefaultState
    {
        get { return StateNames._Idle; }
    }

    /// <summary>
    /// Builds every node before wiring, because some nodes are added under more than one parent or
    /// more than once with different parameters.
    /// </summary>
    protected override BehaviorTreeState[] CreateTree()
    {
        _Idle = new BehaviorTreeState("Idle");
        _GoToShlterSq = new SequenceSelector("GoToShlterSq");
        _EnemyExists = new Condition("EnemyExists",EnemyExists_Condition);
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
        _ShootSq = new SequenceSelector("ShootSq");
        _NeedReload = new Decorator("NeedReload", NeedReload_Decoration);
        // This decorator wraps _Reload, so reloading happens only when NeedReload_Decoration
        // allows it.
        _NeedReload.NeverFail = true;
        _Reload = new Action("Reload", Reload_Action);
        _Lean = new Action("Lean", Lean_Action);
        _FireOnTarget = new Decorator("FireOnTarget", FireOnTarget_Decoration);
        _FireOnTarget.NeverFail = true;
        _FireLoop = new LoopSelector("FireLoop");
        // The fire loop repeats its children up to three times, giving up to three bursts per pass
        // through Shoot.
        _FireLoop.LoopCount = 3;
        _AmmoCount = new Condition("AmmoCount", AmmoCount_Condition);
        _CanFireEnemy = new Condition("CanFireEnemy", CanFireEnemy_Condition);
        _StartFire = new Action("StartFire", StartFire_Action);
        // Stops firing and clears the burst timer if the burst is interrupted.
        _StartFire.Reset += StartFire_Reset;
        _Wait = new Action("Wait", Wait_Action);
        _Wait.Reset += Wait_Reset;
        _StopFire = new Action("StopFire", StopFire_Action);
        _Damaged = new Condition("Damaged", Damaged_Condition);
        _GoIfDamaged = new Decorator("GoIfDamaged", GoIfDamaged_Decoration);
        _GoIfDamaged.NeverFail = true;
        _CheckSide = new Action("CheckSide", CheckSide_Action);


        _Idle.Add(_GoToShlterSq);
        _Idle.Add(_StayIdle);

        _GoToShlterSq.Add(_EnemyExists);
        _GoToShlterSq.Add(_GoToChangeCover);
  
        _ChangeCover.Add(_ChangeCoverSq);
        _ChangeCover.Add(_GoToShoot);

        _ChangeCoverSq.Add(_SelectNewCover);
        _ChangeCoverSq.Add(_GoToCover);
        _ChangeCoverSq.Add(_GoToShoot);

        _Shoot.Add(_EnemyIsDead);
        _Shoot.Add(_ShootSq);

        _EnemyIsDead.SetChild(_GoToIdle);

        _ShootSq.Add(_NeedReload);
        // The same _Lean action is added twice. The "state" parameter decides whether a given step
        // leans up or down.
        _ShootSq.Add(_Lean, "state", true);
        _ShootSq.Add(_FireOnTarget);
        _ShootSq.Add(_Lean, "state", false);
        _ShootSq.Add(_GoIfDamaged);
        _ShootSq.Add(_CheckSide);

        _NeedReload.SetChild(_Reload);
        _FireOnTarget.SetChild(_FireLoop);

        _FireLoop.Add(_EnemyExists);
        // Stored as a boxed int and unboxed with (int) in AmmoCount_Condition, so an integer
        // literal is required.
        _FireLoop.Add(_AmmoCount, "clipSize",3);
        _FireLoop.Add(_CanFireEnemy);
        _FireLoop.Add(_StartFire, "MinTime", 0.1f, "MaxTime", 0.12f);
        _FireLoop.Add(_Wait, "MinTime", 0.8f, "MaxTime", 1.2f);
        _FireLoop.Add(_StopFire);
        // With "value" false, this step passes only while the actor is not damaged. It does not
        // clear the flag, so GoIfDamaged can still see it.
        _FireLoop.Add(_Damaged, "value",false);

        _GoIfDamaged.SetChild(_GoToChangeCover);

        return new BehaviorTreeState[] { _Idle, _ChangeCover, _Shoot };
    }

    /// <summary>
    /// These strings equal the state names given in CreateTree and are how DefaultState and the
    /// ChangeState nodes refer to the states.
    /// </summary>
    public static class StateNames
    {
        public static string _Idle = "Idle";
        public static string _ChangeCover = "ChangeCover";
        public static string _Shoot = "Shoot";

    }

    #endregion 

    #region Condition & Action Methods

    /// <summary>
    /// Must be set before the tree runs. Every action reads its weapon, cover and animator state
    /// through it.
    /// </summary>
    public ShotGunController Controller { get; set; }

    bool EnemyExists_Condition(object sender, BehaviorParameterCollection parameters)
    {
        if (ActorManager.Player != null)
        {
            return !ActorManager.Player.Health.IsDead;
        }

        return false;
    }

    BehaviorResult StayIdle_Action(object sender, BehaviorParameterCollection parameters)
    {
         Controller.StayIdle();
         return BehaviorResult.Success;
    }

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

    BehaviorResult GoToCover_Action(object sender, BehaviorParameterCollection parameters)
    {
        if(Controller.IsSwitchingCover)
            return BehaviorResult.Running;

        return BehaviorResult.Success;
    }

    /// <summary>
    /// Issues LeanUp or LeanDown only on the first tick. It then returns Running until
    /// IsInLeanState matches the requested state. If the lean state already matches, it succeeds on
    /// that same tick.
    /// </summary>
    BehaviorResult Lean_Action(object sender, BehaviorParameterCollection parameters)
    {
        bool state= (bool)parameters["state"];

        Action action = (Action)sender;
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
        else if(!state && !Controller.IsInLeanState)
        {
            return BehaviorResult.Success;
        }

        return BehaviorResult.Running;
    }

    /// <summary>
    /// The comparison is strict. With clipSize 3, a clip of 4 passes and 3 fails, which matches
    /// NeedReload_Decoration reloading at 3 or fewer rounds.
    /// </summary>
    bool AmmoCount_Condition(object sender, BehaviorParameterCollection parameters)
    {
        int clipSize = (int)parameters["clipSize"];
        return Controller.Weapon.SelectedProjectile.ClipAmmo > clipSize;
    }


    /// <summary>
    /// An empty clip ends the burst at once with Success and no firing. Otherwise the first tick
    /// starts a 0.1 to 0.12 s timer and opens fire. When the timer is over, it stops firing and
    /// succeeds.
    /// </summary>
    BehaviorResult StartFire_Action(object sender, BehaviorParameterCollection parameters)
    {
        if (Controller.Weapon.SelectedProjectile.ClipAmmo == 0)
        {
            _FireTW.End();
            return BehaviorResult.Success;
        }

        if (!_FireTW.IsEnabled)
        {
            float minTime = (float)parameters["MinTime"];
            float maxTime = (float)parameters["MaxTime"];

            _FireTW.Begin(Random.Range(minTime, maxTime), false);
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

    private void StartFire_Reset(Action action)
    {
        Controller.StopFire();
        _FireTW.End();
    }


    /// <summary>
    /// Same timing pattern as StartFire_Action but with no weapon calls. Ending the timer on
    /// success lets the next loop iteration start a new random wait.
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

    private void Wait_Reset(Action action)
    {
        _WaitTW.End();
    }

    /// <summary>
    /// Stops fire again after the wait. This is harmless if the burst already stopped.
    /// </summary>
    BehaviorResult StopFire_Action(object sender, BehaviorParameterCollection parameters)
    {
        Controller.StopFire();
        return BehaviorResult.Success;
    }

    /// <summary>
    /// A missing player counts as dead, so Shoot returns to Idle.
    /// </summary>
    bool EnemyIsDead_Decoration(object sender, BehaviorParameterCollection parameters)
    {
        if (ActorManager.Player != null)
        {
            return ActorManager.Player.Health.IsDead;
        }

        return true;
    }

    /// <summary>
    /// True when fewer than 4 rounds remain, for example at 3. It does not check whether a reload
    /// is already running.
    /// </summary>
    bool NeedReload_Decoration(object sender, BehaviorParameterCollection parameters)
    {
        return Controller.Weapon.SelectedProjectile.ClipAmmo < 4;
    }

    /// <summary>
    /// Unlike the RPG version, IsReloading is checked on the same tick Reload is issued. If no
    /// reload starts, the action succeeds immediately.
    /// </summary>
    BehaviorResult Reload_Action(object sender, BehaviorParameterCollection parameters)
    {
        Action action = (Action)sender;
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

    /// <summary>
    /// Always true, so the fire loop beneath it always runs.
    /// </summary>
    bool FireOnTarget_Decoration(object sender, BehaviorParameterCollection parameters)
    {
        return true;
    }

    bool Damaged_Condition(object sender, BehaviorParameterCollection parameters)
    {
        bool state = (bool)parameters["value"];
        if (state)
        {
            return Controller.IsDamaged;
        }

        return !Controller.IsDamaged;
    }

    /// <summary>
    /// First handles one-sided covers with a fixed direction. If the player's fire target is on the
    /// other side, it asks to leave cover when the cover manager holds at least 2 covers. With
    /// fewer, it stays. That early return leaves IsDamaged uncleared. Otherwise damage is read and
    /// cleared, giving a 50% chance to move.
    /// </summary>
    bool GoIfDamaged_Decoration(object sender, BehaviorParameterCollection parameters)
    {
        if (!Controller.CurrentCover.TwoSide && Controller.CurrentCover.Direction != CoverDirection.Free)
        {
            int direction = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget)?-1:1;
            if (direction != Controller.AnimatorManager.CoverDirection.Value)
            {
                if (Controller.CurrentCover.Manager.Covers.Length < 2)
                {
                    return false;
                }

                return true;
            }
        }

        bool isDamaged = Controller.IsDamaged;
        Controller.IsDamaged = false;
        if (isDamaged)
        {
            return Random.value < 0.5f;
        }


        return false;
    }

    /// <summary>
    /// Like the RPG version, but covers with a Free direction are also skipped, so only two-sided
    /// covers with a fixed direction turn. A pending turn keeps returning Running until its 1
    /// second timer ends.
    /// </summary>
    BehaviorResult CheckSide_Action(object sender, BehaviorParameterCollection parameters)
    {
        if (_ChangeSideTW.IsEnabled)
        {
            if (_ChangeSideTW.IsOver)
            {
                _ChangeSideTW.End();
                return BehaviorResult.Success;
            }

            return BehaviorResult.Running;
        }

        if (Controller.CurrentCover.TwoSide && Controller.CurrentCover.Direction != CoverDirection.Free)
        {
            // A true result from GetSide maps to -1 and a false result maps to 1, matching the
            // values stored in the animator's CoverDirection.
            int direction = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
            if (direction != Controller.AnimatorManager.CoverDirection.Value)
            {
                _ChangeSideTW.Begin(1.0f, false);
                Controller.AnimatorManager.CoverDirection.Value = direction;

                return BehaviorResult.Running;
            }

            _ChangeSideTW.End();
        }

        return BehaviorResult.Success;
    }

    /// <summary>
    /// Blocks a burst only on one-sided, fixed-direction covers whose manager has more than 2
    /// covers, when the player is on the other side. With exactly 2 covers this check passes,
    /// although GoIfDamaged_Decoration would already ask to move.
    /// </summary>
    bool CanFireEnemy_Condition(object sender, BehaviorParameterCollection parameters)
    {
        if (!Controller.CurrentCover.TwoSide && Controller.CurrentCover.Direction != CoverDirection.Free && Controller.CurrentCover.Manager.Covers.Length>2)
        {
            int direction = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
            if (direction != Controller.AnimatorManager.CoverDirection.Value)
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    #region Variables

    BehaviorTreeState _Idle;
    SequenceSelector _GoToShlterSq;
    Condition _EnemyExists;
    ChangeState _GoToChangeCover;
    Action _StayIdle;
     

    BehaviorTreeState _ChangeCover;
    SequenceSelector _ChangeCoverSq;
    Action _SelectNewCover;
    Action _GoToCover;
    ChangeState _GoToShoot;

    BehaviorTreeState _Shoot;
    Decorator _EnemyIsDead;
    ChangeState _GoToIdle;
    SequenceSelector _ShootSq;
    Decorator _NeedReload;
    Action _Reload;
    Action _Lean;
    Decorator _FireOnTarget;
    LoopSelector _FireLoop;
    Condition _AmmoCount;
    Condition _CanFireEnemy;
    Action _StartFire;
    Action _Wait;
    Action _StopFire;
    Condition _Damaged;
    Decorator _GoIfDamaged;
    Action _CheckSide;

    /// <summary>
    /// Separate timers keep the burst, the wait and the side change independent. Each is ended by
    /// its action or by a reset handler.
    /// </summary>
    TimeWatch _FireTW;
    TimeWatch _WaitTW;
    TimeWatch _ChangeSideTW;

    #endregion
}
