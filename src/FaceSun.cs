/*
 * Aligns the object with the scene's sun light through two context-menu actions: Face copies the
 * light's forward direction, and Opposite reverses it horizontally.
 */
using UnityEngine;
using Skill.Framework;

public class FaceSun : MonoBehaviour {

	/// <summary>
	/// Returns the light if there is only one; otherwise it returns the first light named SunLight.
	/// If there are no lights, or several lights and none has that name, it returns null and the
	/// callers change nothing.
	/// </summary>
	Transform FindLight() {
		Light[] lights = FindObjectsOfType<Light>();

		if (lights.Length > 0) {
			if (lights.Length == 1) {
				return lights[0].transform;
			} else {
				foreach (Light light in lights) {
					if (light.name == "SunLight") {
						return light.transform;
					}
				}
			}
		}
		return null;
	}

	[ContextMenu("Face")]
	public void Face() {
		Transform lightTransform = FindLight();
		if (lightTransform != null) {
			this.transform.forward = lightTransform.forward;
		}
	}

	[ContextMenu("Opposite")]
	public void Opposite() {
		Transform lightTransform = FindLight();
		if (lightTransform != null) {
			Vector3 pos = lightTransform.position;
			Vector3 forwardPoint = lightTransform.position + (lightTransform.forward * 10);
			Vector3 pivot = forwardPoint;
			pivot.y = pos.y;
			
            // The light's position is turned 180 degrees about the y axis around a pivot 10 units
            // ahead at the same height. The resulting forward keeps the light's vertical slope but
            // reverses its horizontal direction.
            pos = MathHelper.RotatePointAroundPivot(pos, pivot, new Vector3(0, 180, 0));
			
			this.transform.forward = (forwardPoint - pos).normalized;
		}
	}

}
