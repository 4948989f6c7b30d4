/*
 * Booster that raises a slow-motion request for its Duration, with time scale and pitch both set
 * to 0.1.
 */
using Skill.Framework;
using UnityEngine;

public class SlowMotionBooster : BoosterItem
{
    public override BoosterType BoosterType
    {
        get { return global::BoosterType.SlowMotion; }
    }

    protected override void StartBooster()
    {
        base.StartBooster();
        Global.RaiseSlowMotion(this, new SlowMotionInfo() { Duration = Duration, Pitch = 0.1f, TimeScale = 0.1f });
    }
}
