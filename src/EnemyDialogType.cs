/// <summary>
/// Categories of enemy dialog, one value for each kind of line.
/// </summary>
public enum EnemyDialogType
{
    Pain,
    Dead,
    Names,
    Killfirm,
    Reloading,
    IncomingGrenade,
    AttackGrenade
}
