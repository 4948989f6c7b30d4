/// <summary>
/// Enemy kinds; Statics indexes its score table by this order.
/// </summary>
public enum EnemyType
{
    Soldier,
    GrenadeMan,
    RpgMan,
    MmgMan,
    ShotgunMan,
    SniperMan
}
