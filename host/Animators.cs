using UnityEngine;

/// <summary>
/// The characters' animator controllers, asset data declared with the prefabs: the states the
/// game's code implies, with their behaviours, animation events and transitions (lengths and event
/// times in seconds).
/// </summary>
public static class Animators
{
    /// <summary>
    /// The player: in cover, the three runs between covers, leaning out to aim and fire, a grenade
    /// throw, a hit by a blast and death; a second layer reloads.
    /// </summary>
    public static RuntimeAnimatorController Player(bool shotgun)
    {
        var controller = new RuntimeAnimatorController();
        var layer = controller.AddLayer("Base Layer");
        var cover = State(layer, "Cover", 1, true);
        cover.AddStateMachineBehaviour<ReachedCover>();
        cover.AddStateMachineBehaviour<PlayerGuard>().Active = true;
        cover.AddStateMachineBehaviour<WeaponSide>();
        var run = Run(layer, "Run", false);
        var swat = Run(layer, "SwatRun", false);
        swat.AddStateMachineBehaviour<PlayerActionState>();
        var slip = Run(layer, "SlipRun", true);
        var leanOut = State(layer, "LeanOut", 0.3f);
        leanOut.AddStateMachineBehaviour<PlayerLean>();
        leanOut.AddStateMachineBehaviour<PlayerGuard>();
        leanOut.AddStateMachineBehaviour<LeanOffset>();
        leanOut.AddStateMachineBehaviour<PlayerZoomIn>();
        var aim = State(layer, "Aim", 1, true);
        var fire = State(layer, "Fire", 0.1f);
        fire.AddEvent("Shoot", 0.02f);
        if (shotgun)
        {
            fire.AddEvent("ShootStep", 0.08f);
        }
        var grenade = State(layer, "Grenade", 1.2f);
        grenade.AddStateMachineBehaviour<ThrowGrenade>();
        grenade.AddEvent("ReleaseGrenade", 0.7f);
        var injure = State(layer, "Injure", 0.8f);
        injure.AddStateMachineBehaviour<PlayerCancelInjure>();
        layer.AddAnyStateTransition(State(layer, "Dead", 2)).AddCondition(AnimatorConditionMode.If, 0, "Dead");
        To(cover, slip, AnimatorConditionMode.If, "Run").AddCondition(AnimatorConditionMode.If, 0, "Slip");
        To(cover, swat, AnimatorConditionMode.If, "Run").AddCondition(AnimatorConditionMode.If, 0, "Swat");
        To(cover, run, AnimatorConditionMode.If, "Run");
        foreach (var state in new[] { run, swat, slip })
        {
            To(state, cover, AnimatorConditionMode.IfNot, "Run");
        }
        foreach (var state in new[] { cover, leanOut, aim, fire })
        {
            To(state, grenade, AnimatorConditionMode.If, "Grenade");
            To(state, injure, AnimatorConditionMode.If, "Injure");
        }
        foreach (var state in new[] { leanOut, aim, fire })
        {
            To(state, cover, AnimatorConditionMode.If, "Run");
            To(state, cover, AnimatorConditionMode.Equals, "Lean");
        }
        To(cover, leanOut, AnimatorConditionMode.NotEqual, "Lean");
        leanOut.AddTransition(aim, true);
        To(aim, fire, AnimatorConditionMode.If, "Fire");
        fire.AddTransition(aim, true);
        grenade.AddTransition(cover, true);
        injure.AddTransition(cover, true);
        var reload = Reload(controller, 2.4f);
        reload.speedParameter = "ReloadFactor";
        To(reload, controller.layers[1].defaultState, AnimatorConditionMode.If, "ReloadCancel");
        return controller;
    }

    /// <summary>
    /// An enemy: in cover, running to the next and dead; the rifle and shotgun men lean out and in,
    /// the rocket man raises and lowers his launcher to fire, the grenade man throws; all but him
    /// reload on a second layer.
    /// </summary>
    public static RuntimeAnimatorController Enemy(EnemyType type)
    {
        var controller = new RuntimeAnimatorController();
        var layer = controller.AddLayer("Base Layer");
        var cover = State(layer, "Cover", 1, true);
        var posture = cover.AddStateMachineBehaviour<EnemyColliderPosture>();
        posture.Posture = Posture.Crouched;
        posture.Enter = true;
        cover.AddStateMachineBehaviour<ReachedCover>();
        var run = Run(layer, "Run", true);
        layer.AddAnyStateTransition(State(layer, "Dead", 2)).AddCondition(AnimatorConditionMode.Greater, 0, "Dead");
        To(cover, run, AnimatorConditionMode.If, "Run");
        To(run, cover, AnimatorConditionMode.IfNot, "Run");
        if (type == EnemyType.Soldier || type == EnemyType.ShotgunMan)
        {
            Lean(layer, cover, "LeanOut", "LeanIn", AnimatorConditionMode.NotEqual, AnimatorConditionMode.Equals, "Lean");
        }
        else if (type == EnemyType.RpgMan)
        {
            Lean(layer, cover, "Raise", "Lower", AnimatorConditionMode.If, AnimatorConditionMode.IfNot, "Fire");
        }
        if (type == EnemyType.GrenadeMan)
        {
            var throwing = State(layer, "Throw", 2);
            throwing.AddStateMachineBehaviour<EnemyThrowGrenade>();
            throwing.AddEvent("Throw", 1);
            To(cover, throwing, AnimatorConditionMode.If, "Throw");
            throwing.AddTransition(cover, true);
        }
        else
        {
            Reload(controller, 2);
        }
        return controller;
    }

    static AnimatorState State(AnimatorStateMachine layer, string name, float length, bool loop = false)
    {
        var state = layer.AddState(name);
        state.length = length;
        state.loop = loop;
        return state;
    }

    static AnimatorState Run(AnimatorStateMachine layer, string name, bool forward)
    {
        var state = State(layer, name, 1, true);
        state.AddStateMachineBehaviour<RoadieRun>().Forward = forward;
        return state;
    }

    static AnimatorStateTransition To(AnimatorState from, AnimatorState to, AnimatorConditionMode mode, string parameter)
    {
        return from.AddTransition(to).AddCondition(mode, 0, parameter);
    }

    // Out of cover while the parameter says so (EnemyLean tells the controller as the move out
    // ends), back in when it stops (and as that move ends).
    static void Lean(AnimatorStateMachine layer, AnimatorState cover, string outName, string inName, AnimatorConditionMode outMode, AnimatorConditionMode inMode, string parameter)
    {
        var leanOut = State(layer, outName, 0.4f);
        leanOut.AddStateMachineBehaviour<EnemyLean>().Lean = true;
        var aim = State(layer, "Aim", 1, true);
        var leanIn = State(layer, inName, 0.4f);
        leanIn.AddStateMachineBehaviour<EnemyLean>();
        To(cover, leanOut, outMode, parameter);
        leanOut.AddTransition(aim, true);
        To(aim, leanIn, inMode, parameter);
        leanIn.AddTransition(cover, true);
    }

    // A reload layer: reloading on the Reload trigger, the EndReload event near its end.
    static AnimatorState Reload(RuntimeAnimatorController controller, float length)
    {
        var layer = controller.AddLayer("Reload");
        var none = State(layer, "NoReload", 1, true);
        var reload = State(layer, "Reload", length);
        reload.AddEvent("EndReload", length - 0.1f);
        To(none, reload, AnimatorConditionMode.If, "Reload");
        reload.AddTransition(none, true);
        return reload;
    }
}
