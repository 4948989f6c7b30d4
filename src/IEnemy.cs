/// <summary>
/// Lets code read an enemy's EnemyType without knowing its controller class.
/// </summary>
public interface IEnemy
{
    EnemyType Type { get; }
}
