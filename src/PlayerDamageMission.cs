/*
 * Succeeds once the player has taken DamageCount hits tagged with one of AllowedDamageTags,
 * ignoring all other damage.
 */
using Skill.Framework;
using UnityEngine;

public class PlayerDamageMission : Mission
{
    public int DamageCount = 5;
    public string[] AllowedDamageTags = new[] { "Grenade" };

    private int _DamageCounter;

    public PlayerDamageMission()
        : base()
    { }

    protected override void HookEvents()
    {
        GameEvents.PlayerDamaged += GameEvents_PlayerDamaged;
    }

    protected override void UnHookEvents()
    {
        GameEvents.PlayerDamaged -= GameEvents_PlayerDamaged;
    }

    private void GameEvents_PlayerDamaged(object sender, Skill.Framework.DamageEventArgs args)
    {
        bool ok = false;

        // Exact string match; the loop stops at the first match.
        foreach (var tag in AllowedDamageTags)
            if (tag == args.Tag)
            {
                ok = true;
                break;
            }

        if(ok)
        {
            _DamageCounter++;
            // With the default 5, the fifth grenade hit succeeds, since == fires only at that
            // exact count.
            if(_DamageCounter == DamageCount)
            {
                Succeed();
            }
        }
    }
}
