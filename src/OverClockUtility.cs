/*
 * Boost that multiplies player speed and the selected projectile's instant-hit damage, storing the
 * old values so End can put them back.
 */
using UnityEngine;
using Skill.Framework;

/// <summary>
/// Triggers at 75% health and raises player speed and selected projectile damage by BoostFactor
/// (0.15 is 15% more).
/// </summary>
public class OverClockUtility : BaseUtility
{
    private float _PreSpeed;
    private float _PreDamage;

    public float BoostFactor = 0.15f;

	public OverClockUtility()
		: base()
    {}

    protected override void Apply()
    {
        if (ActorManager.Player != null)
        {
            _PreSpeed = ActorManager.Player.CharacterSpeed;
            _PreDamage = ActorManager.Player.Weapon.SelectedProjectile.InstantHitDamage;

            // Multiplies by 1 + BoostFactor: a speed of 4 becomes 4.6 at 0.15.
            ActorManager.Player.CharacterSpeed *= 1 + BoostFactor;
            ActorManager.Player.Weapon.SelectedProjectile.InstantHitDamage *= 1 + BoostFactor;
        }
    }

    protected override void End()
    {
        // Restores the saved values rather than dividing, so any change made to them during the
        // boost is overwritten.
        ActorManager.Player.CharacterSpeed = _PreSpeed;
        ActorManager.Player.Weapon.SelectedProjectile.InstantHitDamage = _PreDamage;
    }

    protected override float HealthPercent
    {
        get { return 0.75f; }
    }

    protected override int Index
    {
        // Slot 1 of Database.GetUtilities() gates this boost.
        get { return 1; }
    }
}
