/*
 * Sets the recharge period of the change-character item from its saved recharge level, or uses the
 * first period while the feature is locked; Apply does nothing.
 */
using UnityEngine;

public class ChangeCharItem : Item
{
    protected override void Start()
    {
        var changeCharState = Database.GetChangeCharState();
        if (Database.IsChangeCharacterUnlocked())
        {
            // Clamps the level into range so that any saved level maps to an existing Periods
            // entry.
            int i = Mathf.Clamp(changeCharState.RechargeLevel, 0, Periods.Length - 1);
            Period = Periods[i];
        }
        else
        {
            Period = Periods[0];
        }

        base.Start();
    }

    protected override void Apply()
    {
    }
}
