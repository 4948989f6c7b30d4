/*
 * Grenade projectile that flies on a scripted arc instead of through physics. StartJourney works
 * out a flight time and reshapes the three-key height Curve into a rise-and-fall between the start
 * height, a peak and the target height. Update then places the grenade at the horizontal lerp with
 * the height sampled from Curve. Collisions count only when FastExplosion is set, and no explosion
 * effect is returned while game input is disabled.
 */
using Skill.Framework;
using Skill.Framework.Weapons;
using UnityEngine;

public class GrenadeBullet : Bullet
{
    public bool FastExplosion;

    public AnimationCurve Curve;
    private Lerp3D _Position;

    protected override bool IsCollisionAccepted(Collider other)
    {
        if (FastExplosion)
        {
            return true;
        }
        return false;
    }

    protected override bool IsCollisionAccepted(Collision collision)
    {
        if (FastExplosion)
        {
            return true;
        }
        return false;
    }

    protected override GameObject GetExplosion(Collider collider)
    {
        if (GameInput.InputEnable)
        {
            // Only the first configured explosion is ever used.
            return Explosions[0];
        }
        else
        {
            return null;
        }
    }

    protected override void HookEvents()
    {
        base.HookEvents();
        Events.Cached += Events_Cached;
    }

    private void Events_Cached(object sender, Skill.Framework.Managers.CacheEventArgs args)
    {
        // When the bullet is cached, its rigidbody becomes kinematic and its collider is disabled.
        _Rigidbody.isKinematic = true;
        Collider.enabled = false;
    }

    public override void StartJourney()
    {
        base.StartJourney();

        // Flight time is horizontal distance over Speed, capped at two seconds: 10 units at speed
        // 8 gives 1.25 s.
        float duration = Mathf.Min(2f, transform.position.HorizontalDistance(Target.Value) / Speed);
        _Position.Begin(transform.position, Target.Value, duration);

        var startY = transform.position.y;
        var destY = Target.Value.y;
        var maxY = Mathf.Max(startY, destY);

        // The peak rises 3 units per second of flight outdoors and 1.5 indoors.
        if (LocationHost.CurrentLocation.OutDoor)
        {
            maxY += 3f * duration;
        }
        else
        {
            maxY += 1.5f * duration;
        }

        var d1 = maxY - startY;
        var d2 = maxY - destY;

        var k1 = Curve[0];
        var k2 = Curve[1];
        var k3 = Curve[2];

        k1.time = 0;
        k1.value = startY;

        // The peak time is placed in proportion to the climb versus the drop and kept between 15%
        // and 85% of the flight. Example: start 1, target 0, 1.25 s outdoors gives a peak of 4.75,
        // a ratio of 3.75/8.5 and a peak time of about 0.55 s.
        k2.time = Mathf.Clamp(duration * (d1 / (d1 + d2)), duration * 0.15f, duration * 0.85f);
        k2.value = maxY;

        k3.time = duration;
        k3.value = destY;

        // Keys are moved in place when they already exist, because the curve is reused each throw;
        // a peak at or past the old end waits for the end to move first, so no move reorders them.
        AddKey(0, k1);
        if (k2.time < Curve[2].time)
        {
            AddKey(1, k2);
            AddKey(2, k3);
        }
        else
        {
            AddKey(2, k3);
            AddKey(1, k2);
        }

        // Only the two end keys are smoothed; the peak key keeps the tangents set on it.
        Curve.SmoothTangents(0, 1f);
        Curve.SmoothTangents(2, 1f);
    }

    private void AddKey(int index, Keyframe k)
    {
        if (Curve.length > index)
        {
            Curve.MoveKey(index, k);
        }
        else
        {
            Curve.AddKey(k);
        }
    }

    protected override void Update()
    {
        if (Global.IsGamePaused)
        {
            return;
        }

        if (_Position.IsEnabled)
        {
            var pos = _Position.Value;
            // Horizontal position comes from the lerp and height from the curve at the same
            // elapsed time.
            pos.y = Curve.Evaluate(_Position.ElapsedTime);

            transform.position = pos;

            if (_Position.IsOver)
            {
                _Position.End();
            }
        }
        // The base Update runs after positioning, even on frames where the arc has finished.
        base.Update();
    }
}
