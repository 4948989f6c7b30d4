/*
 * Filters incoming damage and hits before base handling: bullets are ignored while guards are
 * active, explosions while IgnoreExplosion is set, and remaining damage is scaled by DamageFactor.
 * On the first death, if utility slot 3 is owned and the player has not quit, it calls
 * Restore(0.25f) and kills all enemies instead of dying.
 */
using Skill.Framework;
using UnityEngine;

public class PlayerHealth : Health
{
    private PlayerController _Player;
    private bool _LastStand;

    public bool IgnoreExplosion { get; set; }

    public float DamageFactor = 1f;

    public PlayerHealth()
        : base()
    { }

    protected override void GetReferences()
    {
        base.GetReferences();
        _Player = GetComponent<PlayerController>();
    }

    protected override void Events_Damage(object sender, DamageEventArgs args)
    {
        if (_Player.GuardsEnable &&
            args.DamageType == DamageTypes.Bullet)
            return;

        if (IgnoreExplosion &&
                args.DamageType == DamageTypes.Explosion)
            return;

        // The check runs before scaling, so an explosion later scaled to zero still vibrates.
        if (args.Damage > 0 && args.DamageType == DamageTypes.Explosion &&
            Global.Instance.Settings.Input.Vibration)
            Handheld.Vibrate();

        args.Damage *= DamageFactor;

        base.Events_Damage(sender, args);
    }

    protected override void Events_Hit(object sender, HitEventArgs args)
    {
        if (_Player.GuardsEnable &&
            args.DamageType == DamageTypes.Bullet)
            return;

        if (IgnoreExplosion &&
                args.DamageType == DamageTypes.Explosion)
            return;

        base.Events_Hit(sender, args);
    }

    protected override void OnDie()
    {
        // _LastStand makes this a one-time rescue; the next death goes to base.OnDie.
        if (!_LastStand &&
            !PauseMenu.Instance.PlayerQuit &&
            Database.GetUtilities()[3])
        {
            _LastStand = true;
            Restore(0.25f);
            ActorManager.KillAllEnemies();
        }
        else
            base.OnDie();
    }
}
