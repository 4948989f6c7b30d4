/*
 * Fades a screen border each time the tracked actor takes damage while not invincible. SetActor
 * moves the damage subscription from the previous actor to the new one. The latest instance to run
 * Awake is exposed as Instance.
 */
using Skill.Framework;
using UnityEngine;

[RequireComponent(typeof(Fading))]
public class DamageBorder : DynamicBehaviour
{
    public static DamageBorder Instance { get; private set; }
    private Fading _Fading;
    private IActor _Actor;

    public void SetActor(IActor actor)
    {
        // Unsubscribing the old actor stops its damage from triggering the fade; passing null
        // stops tracking altogether.
        if (_Actor != null)
        {
            _Actor.Health.Events.Damage -= Events_Damage;
        }
        _Actor = actor;
        if (_Actor != null)
        {
            _Actor.Health.Events.Damage += Events_Damage;
        }
    }


    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        _Fading = GetComponent<Fading>();
    }

    protected override void Start()
    {
        base.Start();
        // The border starts fully transparent.
        _Fading.Alpha = 0;
    }

    private void Events_Damage(object sender, DamageEventArgs args)
    {
        if (!_Actor.Health.Invincible)
        {
            _Fading.Fade();
        }
    }
}
