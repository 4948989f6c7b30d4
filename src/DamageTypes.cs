/// <summary>
/// Values of DamageEventArgs.DamageType. Bullets are light damage; a kill by NoXp damage gives no
/// XP (EnemyController).
/// </summary>
public static class DamageTypes
{
    public const int Bullet = 0;
    public const int Light = Bullet;
    public const int NoXp = 1;
    public const int Explosion = 2;
}
