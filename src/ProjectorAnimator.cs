/*
 * Makes the projector's field of view drift. Each leg eases from the current value to a random
 * target between MinFOV and MaxFOV, over a random time between MinTick and MaxTick. A new leg
 * starts when the previous one ends.
 */
using UnityEngine;
using Skill.Framework;

[RequireComponent(typeof(Projector))]
public class ProjectorAnimator : MonoBehaviour {
	Lerp _FOV;
	Projector _Projector;

	public float MinFOV = 50;
	public float MaxFOV = 75;
	public float MinTick = 0.3f;
	public float MaxTick = 1;

	void Start() {
		_Projector = GetComponent<Projector>();
		ReSchedule();
	}

	void ReSchedule() {
		_FOV.Begin(_Projector.fieldOfView, Random.Range(MinFOV, MaxFOV), Random.Range(MinTick, MaxTick), false);
	}

	void Update() {
		_Projector.fieldOfView = _FOV.Value;

		if (_FOV.IsOver) {
			ReSchedule();
		}
	}
}
