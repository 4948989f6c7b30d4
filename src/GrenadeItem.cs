/*
 * Grenade item: its recharge period and the player-grenade explosion damage come from saved
 * upgrade levels. Executing it throws a grenade, or waits until the player has finished switching
 * cover and throws then.
 */
using UnityEngine;

public class GrenadeItem : Item
{
    public float[] Damages = new float[] { 100f, 100f, 100f, 100f };

    protected override void Start()
    {
        var grenadeState = Database.GetGrenadeState();
        if (Database.IsGrenadeUnlocked())
        {
            int i = Mathf.Clamp(grenadeState.RechargeLevel, 0, Periods.Length - 1);
            int j = Mathf.Clamp(grenadeState.PowerLevel, 0, Damages.Length - 1);
            Period = Periods[i];
            // Writes into the static explosion table, so every later player grenade explosion uses
            // this damage.
            ExplosionSettings.Set(ExplosionType.PlayerGrenade, Damages[j]);
        }
        else
        {
            Period = Periods[0];
        }

        base.Start();
    }

    protected override void Apply()
    {
        if (ActorManager.Player.IsSwitchingCover)
        {
            // The throw is deferred; Update throws as soon as the cover switch ends.
            _WaitForSwitchCover = true;
        }
        else
        {
            _WaitForSwitchCover = false;
            ActorManager.Player.ThrowGrenade();
        }
    }

    bool _WaitForSwitchCover;

    protected override void Update()
    {
        // Throws at most once per deferred request, because the flag is cleared before throwing.
        if (_WaitForSwitchCover && !ActorManager.Player.IsSwitchingCover)
        {
            _WaitForSwitchCover = false;
            ActorManager.Player.ThrowGrenade();
        }
        base.Update();
    }
}
