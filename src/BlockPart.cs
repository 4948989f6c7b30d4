/*
 * When hit, makes the rigidbody dynamic and pushes it along the hit normal with an impulse scaled
 * by Force.
 */
using Skill.Framework;
using UnityEngine;

public class BlockPart : StaticBehaviour
{
    public float Force = 3f;

    protected override void HookEvents()
    {
        base.HookEvents();
        Events.Hit += Events_Hit;
    }

    void Events_Hit(object sender, HitEventArgs args)
    {
        _Rigidbody.isKinematic = false;
        _Rigidbody.useGravity = true;
        _Rigidbody.AddForce(args.Normal * Force, ForceMode.Impulse);
    }
}
