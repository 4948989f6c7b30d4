/*
 * Captures an animation frame by frame. The animator is stopped and stepped manually by Interval
 * seconds after each screenshot, with one shot every ShotInterval seconds, until Count shots are
 * taken.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Modules;

public class Shotter : MonoBehaviour {
	int _Counter;
	TimeWatch _TW;

	public int Count = 10;
	public float Interval = 0.2f;
	public float ShotInterval = 1;
	public Animator Animator;
	public ScreenShot ScreenShot;

	void Start() {
		_Counter = 0;
		Animator.Stop();
		_TW.Begin(ShotInterval, false);
		// A zero-length update applies the first pose before the first shot is taken.
		Animator.Update(0);
	}

	void Update() {
		if (_TW.IsEnabledAndOver) {
			_TW.End();
			ScreenShot.TakeShot();
			Animator.Update(Interval);
			_Counter++;
			if (_Counter < Count) {
				_TW.Begin(ShotInterval, false);
			}
		}
	}
}
