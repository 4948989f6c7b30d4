/*
 * A camera limit that leaves every camera position unchanged.
 */
using UnityEngine;
using Skill.Framework;

public class EnemyFocusCamera : CameraLimit
{
    public override void ApplyLimit(ref Vector3 cameraPosition, Vector3 preCameraPosition)
    {
        // No limit
    }
}
