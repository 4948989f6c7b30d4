/*
 * Describes one cover spot. On Awake it derives from its transform a plane through the cover along
 * its right axis, a lean plane and lean direction on the side given by Direction, and the
 * flattened, inverted facing an actor takes there. Other code fills Actor, Distance and Manager: a
 * null Actor marks the cover free for spawning, and Distance orders covers in
 * CoverDistanceComparer.
 */
using UnityEngine;
using Skill.Framework.Triggers;
using Skill.Framework;

public class Cover : MonoBehaviour
{
    public CoverDirection Direction = CoverDirection.Right;
    public Posture Posture = Posture.Crouched;
    public Posture LeanPosture = Posture.Standing;
    public Transform RpgPos;

    public bool TwoSide;
    public bool Slip;
    public bool SlowMotion;
    public bool StandShoot;

    public float Damping = 20;
    public Vector3 AimOffsetLeft = new Vector3(-0.6f, -0.3f, 0);
    public Vector3 AimOffsetRight = new Vector3(1.2f, -0.2f, 0);

    public IsometricCameraMotionTrigger LeanMotion;
    public IsometricCameraMotionTrigger UnleanMotion;

    public Plane Plane { get; private set; }
    public Plane LeanPlane { get; private set; }
    public Vector3 ActorDirection { get; private set; }
    public Quaternion ActorRotation { get; private set; }
    public IActor Actor { get; set; }
    public float Distance { get; set; }
    public CoverManager Manager { get; set; }
    public bool IgnoreBackToCover { get; set; }

    void Awake()
    {
        Plane = new Plane(transform.right, transform.position);
        if (Direction == CoverDirection.Right)
        {
            // The lean plane's normal always equals LeanDirection below: -right for a Right cover,
            // +right otherwise.
            LeanPlane = new Plane(transform.right * -1, transform.position);
        }
        else
        {
            LeanPlane = new Plane(transform.right, transform.position);
        }

        // Calculate actor direction
        // Actor is facing Z+ so we need to calculate inverted direction
        Vector3 direction = transform.forward;
        direction.y = 0;
        // Example: forward (0, 0.5, 0.87) flattens to (0, 0, 0.87), normalizes to (0, 0, 1) and is
        // negated to (0, 0, -1).
        ActorDirection = -direction.normalized;
        ActorRotation = Quaternion.LookRotation(ActorDirection);

        LeanDirection = transform.right;
        if (Direction == CoverDirection.Right)
        {
            LeanDirection *= -1;
        }

        FindRpgPos();
    }

    public bool IsSwatNeeded(Cover source)
    {
        if (TwoSide)
        {
            return false;
        }

        // GetSide is true only strictly on the normal side, toward source's right, which gives -1.
        // The result is true for a Right cover on that side or a Left cover anywhere else.
        int selfSide = source.Plane.GetSide(transform.position) ? -1 : 1;
        return (selfSide == 1 && Direction == CoverDirection.Left) ||
                (selfSide == -1 && Direction == CoverDirection.Right);
    }

    public Vector3 LeanDirection { get; private set; }

    float _SavedLeanOffset;
    public void LeanCamera(float zoomOffset)
    {
        if (LeanMotion != null)
        {
            // ZoomIn is raised just for this Apply and then restored, so repeated leans don't
            // stack: ZoomIn 2 with offset 0.5 applies 2.5 and goes back to 2.
            _SavedLeanOffset = LeanMotion.ZoomIn;
            LeanMotion.ZoomIn += zoomOffset;
            LeanMotion.Apply();

            // After the trigger is applied, this cover's Damping overrides all three camera
            // damping values.
            LeanMotion.Motion.Camera.Damping = Damping;
            LeanMotion.Motion.Camera.ZoomDamping = Damping;
            LeanMotion.Motion.Camera.OffsetDamping = Damping;

            LeanMotion.ZoomIn = _SavedLeanOffset;
        }
    }
    public void UnLeanCamera()
    {
        if (UnleanMotion != null)
        {
            UnleanMotion.Apply();

            UnleanMotion.Motion.Camera.Damping = Damping;
            UnleanMotion.Motion.Camera.ZoomDamping = Damping;
            UnleanMotion.Motion.Camera.OffsetDamping = Damping;
        }
    }
    [ContextMenu("FindRpgPos")]
    public void FindRpgPos()
    {
        // An RpgPos set in the inspector is kept; the context menu lets this run in the editor.
        if (RpgPos == null)
        {
            RpgPos = transform.FindChild("RpgPos");
        }
    }
}
