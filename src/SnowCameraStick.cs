/*
 * Each frame, keeps the object ahead of and above the main camera, turned to the camera's
 * horizontal heading.
 */
using UnityEngine;
using Skill.Framework;

public class SnowCameraStick : MonoBehaviour {
	Transform _CameraTransform;

	public float CameraZOffset= 2;
	public float CameraYOffset = 2;

	void Update () {
		if (_CameraTransform == null) {
			_CameraTransform = Camera.main.transform;
		}
		// The offset runs along the camera's forward, then straight up in world space; with the
		// defaults that is 2 units ahead and 2 units up.
		transform.position = _CameraTransform.position + _CameraTransform.forward * CameraZOffset + new Vector3(0, CameraYOffset, 0);
        transform.rotation = Quaternion.Euler(0, MathHelper.HorizontalAngle(_CameraTransform.forward), 0);
	}
}
