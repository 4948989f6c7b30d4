/*
 * Turns the object to face the main camera each time it is enabled.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {

	void OnEnable() {
		transform.forward = (Camera.main.transform.position - transform.position).normalized;
	}

}
