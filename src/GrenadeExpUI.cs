/*
 * Explosion indicator that pulses its size while a grenade's life timer runs, and pulses faster as
 * the grenade nears its end.
 */
using UnityEngine;
using Skill.Framework.Dynamics;
using Skill.Framework;

public class GrenadeExpUI : ExplosionUIIndicator
{
    public AnimationCurve ScaleCurve;

	public float CurveFactor = 0.1f ;
	public float MinScaleSpeed = 0.1f ;
	public float MaxScaleSpeed = 1.0f ;

    private float _BaseSizeFactor;

    private TimeWatch _Timer;

    private float _Time;

    protected override void Awake()
    {
        base.Awake();

        _BaseSizeFactor = SizeFactor;
        
        // Ping-pong wrapping keeps the curve oscillating as _Time grows past its last key.
        ScaleCurve.postWrapMode = WrapMode.PingPong;
        ScaleCurve.preWrapMode = WrapMode.PingPong;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        var g = GetComponent<GrenadeBullet>();

        // Without a GrenadeBullet the timer is turned off and SizeFactor is left as it was.
        if (g != null)
            _Timer.Begin(g.LifeTime);
        else
            _Timer.End();

        _Time = 0;
    }

    protected override void Update()
    {
        if (_Timer.IsEnabled)
        {
            // Pulse speed rises linearly with timer progress; with the defaults, halfway gives 0.1
            // + 0.5 × 0.9 = 0.55.
            float speed = Mathf.Lerp(MinScaleSpeed, MaxScaleSpeed, _Timer.Percent);
            _Time += Time.deltaTime * speed;

            SizeFactor = _BaseSizeFactor + ScaleCurve.Evaluate(_Time) * CurveFactor;
        }

        base.Update();
    }

    public override Vector3 PlayerPosition
    {
        get { return ActorManager.Player != null ? ActorManager.Player.transform.position : base.PlayerPosition; }
    }
}
