/// <summary>
/// Explosion kinds; Prefabs sets one on every TypedExplosion it builds, and EnemyRpg selects a
/// rocket instead of a grenade.
/// </summary>
public enum ExplosionType
{
    PlayerGrenade,
    PlayerMortar,
    EnemyGrenade,
    EnemyRpg
}
