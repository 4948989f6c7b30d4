/// <summary>
/// Item with an empty Apply, so executing it only restarts its recharge timer.
/// </summary>
public class DefaultItem : Item
{
    protected override void Apply()
    {
    }
}
