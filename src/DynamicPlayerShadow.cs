/*
 * Keeps a dynamic shadow projector aimed at CustomObject, or at the player when none is set, and
 * in the player case moves this object to follow. If a FaceSun component is present, it orients
 * the object each time it is enabled.
 */
using Skill.Framework;
using UnityEngine;

public class DynamicPlayerShadow : DynamicBehaviour
{
    /// <summary>
    /// Negative, so the default sits 3 units behind the target along this object's own forward
    /// axis.
    /// </summary>
    public float Distance = -3f;

    public Vector3 CenterOffset = new Vector3(0, 1, 0); 

    public Transform CustomObject;

    private FaceSun _Face;
    private DynamicShadowProjector.DrawTargetObject _DrawTargetObject;

    public DynamicPlayerShadow()
        : base()
    { }

    protected override void GetReferences()
    {
        base.GetReferences();

        _Face = GetComponent<FaceSun>();
        _DrawTargetObject = GetComponentInChildren<DynamicShadowProjector.DrawTargetObject>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_Face != null)
            _Face.Face();
    }

    protected override void Update()
    {
        base.Update();

        var target = CustomObject;

        if (target == null && ActorManager.Player != null)
            target = ActorManager.Player.transform;

        if(target != null)
        {
            _DrawTargetObject.target = target;

            // Only the player case repositions; a custom target leaves this object where it is.
            if (CustomObject == null)
                transform.position = target.position + CenterOffset + (transform.forward * Distance);
        }
    }
}
