/*
 * Moves the actor between its starting position and a point offset along its current cover's lean
 * direction. Begin fixes both ends and enables the component. SetPercent is then driven from
 * outside, and LateUpdate applies the interpolated position each frame. End snaps to the
 * destination and disables the component.
 */
using Skill.Framework;
using UnityEngine;

public class LeanOffsetManager : StaticBehaviour
{
    private IActor _Actor;
    private Vector3 _StartOffset;
    private Vector3 _DestOffset;
    private float _Percent;

    protected override void GetReferences()
    {
        base.GetReferences();
        _Actor = (IActor)GetComponent<Controller>();
    }

    protected override void Awake()
    {
        base.Awake();
        // Stays disabled until Begin, so LateUpdate does not move the actor.
        enabled = false;
    }

    public void Begin(float offset)
    {
        _StartOffset = transform.position;
        // Requires the actor to have a current cover at the moment Begin is called.
        _DestOffset = _Actor.CurrentCover.transform.position + _Actor.CurrentCover.LeanDirection * offset;
        _Percent = 0f;
        enabled = true;
    }

    public void End()
    {
        transform.position = _DestOffset;
        _Percent = 1f;
        enabled = false;
    }

    public void SetPercent(float percent)
    {
        _Percent = percent;
    }

    private void LateUpdate()
    {
        if (enabled)
        {
            // Vector3.Lerp clamps the percent, so values outside 0 to 1 stop at either end.
            transform.position = Vector3.Lerp(_StartOffset, _DestOffset, _Percent);
        }
    }
}
