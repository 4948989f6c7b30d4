/*
 * Booster that adds RechargeSpeed health per second to a living player while it runs. With the
 * defaults this gives 5 health over the first level's 5 second duration.
 */
using UnityEngine;

public class RechargeLifeBooster : BoosterItem
{
    public float RechargeSpeed = 1f;

    public override BoosterType BoosterType
    {
        get { return global::BoosterType.RechargeLife; }
    }

    protected override void Update()
    {
        base.Update();

        if (IsExecuting && !ActorManager.Player.Health.IsDead)
        {
            ActorManager.Player.Health.CurrentHealth += RechargeSpeed * Time.deltaTime;
        }
    }
}
