/// <summary>
/// Kinds of combat a stage can have, set per stage in StartScene's table.
/// </summary>
public enum CombatType
{
    Normal,
    Arena,
    Resistance,
    TimeLimit
}
