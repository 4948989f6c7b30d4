/// <summary>
/// Kinds of mission goal: earning score, killing enemies or taking damage.
/// </summary>
public enum MissionType
{
    EarnScore,
    KillEnemy,
    TakeDamage
}
