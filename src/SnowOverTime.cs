/*
 * Sets the snow controller's Weight from the progress of a timer started at Start, so the snowfall
 * builds up over Duration seconds.
 */
using UnityEngine;
using Skill.Framework;

public class SnowOverTime : MonoBehaviour {
	TimeWatch _TW;

	public float Duration = 1000f;
	public SnowController Snow;

	void Start() {
		_TW.Begin(Duration, false);
	}

	void Update() {
		if (Snow != null) {
			Snow.Weight = _TW.Percent;
		}
	}
}
