/// <summary>
/// Booster kinds; None is a stage without a booster reward.
/// </summary>
public enum BoosterType
{
    None = 0,
    SlowMotion,
    RechargeLife,
    PlayerSpeed,
    ExplosionBlock,
    FakeEnemies
}
