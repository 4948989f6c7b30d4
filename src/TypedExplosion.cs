/*
 * Explosion with a type tag that takes its damage from ExplosionSettings before the base explosion
 * is applied. Any explosion not fired by the player also marks the player injured when the player
 * is within its larger radius, measured horizontally.
 */
using Skill.Framework;
using Skill.Framework.Dynamics;
using UnityEngine;

public class TypedExplosion : Skill.Framework.Dynamics.Explosion
{
    public ExplosionType Type;

    protected override void ApplyExplosion()
    {
        // Must come before the base call so the damage it applies is the table value.
        ExplosionSettings.Apply(Type, this);
        base.ApplyExplosion();

        if (Type != ExplosionType.PlayerGrenade
            && Type != ExplosionType.PlayerMortar
            && ActorManager.Player != null)
        {
            var distance = transform.position.HorizontalDistance(ActorManager.Player.transform.position);
            if (distance <= Mathf.Max(FalloffRadius, Radius))
            {
                ActorManager.Player.SetInjured();
            }
        }
    }
}
