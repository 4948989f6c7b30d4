/*
 * Booster that multiplies the player's character speed by SpeedFactor while active. The speed
 * saved at the start is restored at the end, so any other change made meanwhile is overwritten.
 */
using UnityEngine;

public class PlayerSpeedBooster : BoosterItem
{
    public float SpeedFactor = 1.1f;

    public override BoosterType BoosterType
    {
        get { return global::BoosterType.PlayerSpeed; }
    }

    float _PrePlayerSpeed;

    protected override void StartBooster()
    {
        base.StartBooster();
        _PrePlayerSpeed = ActorManager.Player.CharacterSpeed;
        ActorManager.Player.CharacterSpeed *= SpeedFactor;
    }

    protected override void EndBooster()
    {
        base.EndBooster();
        ActorManager.Player.CharacterSpeed = _PrePlayerSpeed;
    }
}
