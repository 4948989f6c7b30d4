/// <summary>
/// Values of DamageEventArgs.DamageType. Bullets are light damage.
/// </summary>
public static class DamageTypes
{
    public const int Bullet = 0;
    public const int Light = Bullet;
    public const int Explosion = 2;
}
