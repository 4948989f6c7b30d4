using Skill.Framework;
using UnityEngine;

/// <summary>
/// Names the project's layer indices and builds layer masks from them; GroundAndCollision is Ground
/// plus every layer in Collision.
/// </summary>
public static class Layers
{
    public static readonly int None = MathHelper.GetLayerMask(NoneIndex);
    public static readonly int Player = MathHelper.GetLayerMask(PlayerIndex);
    public static readonly int Enemy = MathHelper.GetLayerMask(EnemyIndex);
    /// <summary>
    /// Collision merges layers 11, 15, 17 and 20: the plain collision, no-shadow, mask-flare and
    /// shadow-receiver layers.
    /// </summary>
    public static readonly int Collision = MathHelper.GetLayerMask(CollisionIndex, CollisionNoShadowIndex,CollisionMaskFlareIndex,PlayerShadowReciverIndex);
    public static readonly int PlayerGuard = MathHelper.GetLayerMask(PlayerGuardIndex);
    public static readonly int Ground = MathHelper.GetLayerMask(GroundIndex);
    public static readonly int GroundAndCollision = MathHelper.GetLayerMask(GroundIndex, CollisionIndex, CollisionNoShadowIndex, CollisionMaskFlareIndex, PlayerShadowReciverIndex);

    /// <summary>
    /// These are constants, so the masks above can use them even though they are declared later.
    /// </summary>
    public const int NoneIndex = 8;
    public const int PlayerIndex = 9;
    public const int EnemyIndex = 10;
    public const int CollisionIndex = 11;
    public const int PlayerGuardIndex = 12;
    public const int GroundIndex = 13;
    public const int NavBlockIndex = 14;
    public const int CollisionNoShadowIndex = 15;
    public const int EnemyBlockIndex = 16;
    public const int CollisionMaskFlareIndex = 17;
    public const int PlayerShadowReciverIndex = 20;
}
