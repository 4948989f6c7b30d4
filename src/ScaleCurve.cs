/*
 * Pulses the object's uniform scale as Scale plus a curve value, evaluated at a timer that
 * advances by Speed per second.
 */
using UnityEngine;
using Skill.Framework.Modules;

public class ScaleCurve : MonoBehaviour {
	public AnimationCurve Curve;
	
	float _Timer;
	
	public float Scale = 2;
	public float Speed = 0.2f;

	// Use this for initialization
	void Start () {
		// Looping the curve at both ends lets the timer grow without bound while the curve keeps
		// repeating.
		Curve.postWrapMode = WrapMode.Loop;
		Curve.preWrapMode = WrapMode.Loop;
	}

	void Update () {
		_Timer += Time.deltaTime * Speed;
		var scale = Scale + Curve.Evaluate(_Timer);
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
