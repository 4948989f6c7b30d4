/*
 * Drives an AI actor through three states built in CreateTree: Idle, ChangeCover and Shoot. Idle
 * moves to ChangeCover when a living player exists, and otherwise tells the controller to stay
 * idle. ChangeCover picks a different cover, waits while the controller moves there, then moves to
 * Shoot. Shoot goes back to Idle once the player is dead or missing. Otherwise it reloads, waits 2
 * to 4 seconds, fires, may change cover after damage, and turns to face the player on two-sided
 * covers. The longer actions return Running across ticks, and TimeWatch fields hold their timers.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.AI;

public class RpgBehavior : BehaviorTree
{
    #region State Methods

    /// <summary>
    /// Returns the same string used as the name of _Idle in CreateTree, so the tree starts in Idle.
    /// </summary>
    public override string DefaultState
    {
        get { return StateNames._Idle; }
    }

    /// <summary>
    /// Creates every node first and only then wires the children, so a node such as
    /// _GoToChangeCover can be shared by two parents. The returned array holds the three root
    /// states.
    /// </summary>
    protected override BehaviorTreeState[] CreateTree()
    {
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
        _ShootSq = new SequenceSelector("ShootSq");
        _Reload = new Action("Reload", Reload_Action);
        _Wait = new Action("Wait", Wait_Action);
        // Ending the timer on reset means an interrupted wait starts a new random duration the
        // next time it runs.
        _Wait.Reset += Wait_Reset;
        _FireRpg = new Action("FireRpg", FireRpg_Action);
        _GoIfDamaged = new Decorator("GoIfDamaged", GoIfDamaged_Decoration);
        _GoIfDamaged.NeverFail = true;
        _CheckSide = new Action("CheckSide", CheckSide_Action);

        _Idle.Add(_GoToShlterSq);
        _Idle.Add(_StayIdle);

        _GoToShlterSq.Add(_EnemyExists);
        _GoToShlterSq.Add(_GoToChangeCover);

        _ChangeCover.Add(_ChangeCoverSq);
        // _GoToShoot is added here directly to the state and also as the last step of
        // _ChangeCoverSq.
        _ChangeCover.Add(_GoToShoot);

        _ChangeCoverSq.Add(_SelectNewCover);
        _ChangeCoverSq.Add(_GoToCover);
        _ChangeCoverSq.Add(_GoToShoot);

        _Shoot.Add(_EnemyIsDead);
        _Shoot.Add(_ShootSq);

        _EnemyIsDead.SetChild(_GoToIdle);

        _ShootSq.Add(_Reload);
        // These values are boxed as float and Wait_Action unboxes them with (float). A double
        // literal here would throw InvalidCastException when it is read.
        _ShootSq.Add(_Wait, "MinTime", 2.0f,"MaxTime", 4.0f);
        _ShootSq.Add(_FireRpg);
        _ShootSq.Add(_GoIfDamaged);
        _ShootSq.Add(_CheckSide);
        // The move to ChangeCover after damage reuses the same ChangeState node that Idle uses.
        _GoIfDamaged.SetChild(_GoToChangeCover);

        return new BehaviorTreeState[]{ _Idle, _ChangeCover, _Shoot};
    }

    /// <summary>
    /// These strings equal the names given to the states in CreateTree. DefaultState and the
    /// ChangeState nodes refer to the states only through them.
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
    /// Must be assigned before the tree runs, because most actions and decorators dereference it
    /// without a null check.
    /// </summary>
    public RpgController Controller { get; set; }

    /// <summary>
    /// A missing player is treated the same as a dead one, so Idle stays idle.
    /// </summary>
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

    /// <summary>
    /// Fails when the controller offers no cover or the one it already occupies. Otherwise it
    /// starts the switch and succeeds at once, leaving GoToCover to wait for the movement.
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

    /// <summary>
    /// Keeps the sequence Running each tick until the controller reports the cover switch finished.
    /// </summary>
    BehaviorResult GoToCover_Action(object sender, BehaviorParameterCollection parameters)
    {
        if(Controller.IsSwitchingCover)
            return BehaviorResult.Running;

        return BehaviorResult.Success;
    }

    /// <summary>
    /// Returns true when the player is missing too, so Shoot falls back to Idle without
    /// dereferencing a null player.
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
     /// The damage flag is read and cleared together, so each damage report gets exactly one roll.
     /// Random.value lies in [0, 1], so a report leads to a cover change about 40% of the time.
     /// </summary>
     bool GoIfDamaged_Decoration(object sender, BehaviorParameterCollection parameters)
    {
        bool isDamaged = Controller.IsDamaged;
        Controller.IsDamaged = false;
        if (isDamaged)
        {
            return Random.value < 0.4f;
        }

        return false;
    }

    /// <summary>
    /// On the first tick it starts a timer of random length between MinTime and MaxTime, for
    /// example 3.1 s for the 2 to 4 range, and returns Running. It then keeps returning Running
    /// until the timer is over.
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
            // Ending the timer clears IsEnabled, so the next visit starts a new wait instead of
            // succeeding immediately.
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
    /// Uses the sender's IsBegined to tell the first tick from later ones. The first tick starts
    /// firing and always returns Running. Later ticks succeed once the controller stops reporting
    /// IsFiring.
    /// </summary>
    BehaviorResult FireRpg_Action(object sender, BehaviorParameterCollection parameters)
    {
        Action action = (Action)sender;
        if (!action.IsBegined)
        {
            Controller.StartFire();
        }
        else if (!Controller.IsFiring)
        {
            return BehaviorResult.Success;
        }

        return BehaviorResult.Running;
    }

    /// <summary>
    /// Follows the same pattern as FireRpg_Action: it issues Reload once, then succeeds after
    /// IsReloading turns false.
    /// </summary>
    BehaviorResult Reload_Action(object sender, BehaviorParameterCollection parameters)
    {
        Action action = (Action)sender;
        if (!action.IsBegined)
        {
            Controller.Reload();
        }
        else if (!Controller.IsReloading)
        {
            return BehaviorResult.Success;
        }

        return BehaviorResult.Running;
    }

    /// <summary>
    /// While a side change is in progress it returns Running until the 1 second timer ends. On
    /// two-sided covers it compares the side of the plane the player's fire target is on with the
    /// animator's cover direction. On a mismatch it flips the direction, starts the 1 second timer
    /// and returns Running. One-sided covers succeed immediately. CurrentCover must be set.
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

        if (Controller.CurrentCover.TwoSide)
        {
            // Plane.GetSide is true when the target is on the positive side of the plane, which
            // maps to -1. The negative side maps to 1.
            int direction = Controller.CurrentCover.Plane.GetSide(ActorManager.PlayerFireTarget) ? -1 : 1;
            if (direction != Controller.AnimatorManager.CoverDirection.Value)
            {
                _ChangeSideTW.Begin(1.0f, false);
                Controller.AnimatorManager.CoverDirection.Value = direction;

                return BehaviorResult.Running;
            }

            // When the direction already matches, the timer is ended so a stale timer cannot
            // affect the next check.
            _ChangeSideTW.End();
        }

        return BehaviorResult.Success;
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
    Action _Reload;
    Action _Wait;
    Action _FireRpg;
    Decorator _GoIfDamaged;
    Action _CheckSide;

    /// <summary>
    /// These timers are shared between each action and its reset handler. IsEnabled marks whether
    /// the action has started its timed phase.
    /// </summary>
    TimeWatch _WaitTW;
    TimeWatch _ChangeSideTW;

    #endregion
}
