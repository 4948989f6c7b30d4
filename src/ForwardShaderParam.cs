/*
 * Copies the object's forward direction into a vector property on the projector's material each
 * time the object is enabled.
 */
using UnityEngine;

public class ForwardShaderParam : MonoBehaviour {
	Projector _Projector;

	public string Parameter = "_Forward";

	void Awake() {
		_Projector = GetComponent<Projector>();
	}

	void OnEnable() {
		_Projector.material.SetVector(Parameter, transform.forward);
	}
}
