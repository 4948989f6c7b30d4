/*
 * Deactivates the GameObject when its Die event fires, adding and removing the handler together
 * with the base hooks.
 */
using Skill.Framework;
using System;
using UnityEngine;

public class DisableOnDead : StaticBehaviour
{
    protected override void HookEvents()
    {
        base.HookEvents();
        Events.Die += Events_Die;
    }

    protected override void UnhookEvents()
    {
        base.UnhookEvents();
        Events.Die -= Events_Die;
    }

    void Events_Die(object sender, EventArgs e)
    {
        gameObject.SetActive(false);
    }
}
