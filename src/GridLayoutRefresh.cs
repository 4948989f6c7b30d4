/*
 * Toggles the grid layout on and off at a fixed interval a set number of times. It then leaves the
 * grid enabled and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

[RequireComponent(typeof(GridLayoutGroup))]
public class GridLayoutRefresh : MonoBehaviour {
	GridLayoutGroup _Grid;
	TimeWatch _TW;
	int _Counter;

	public int RefreshCount = 5;
	public float Interval = 0.1f;

	void Start() {
		_Grid = GetComponent<GridLayoutGroup>();
		// Two toggles are counted per refresh. With RefreshCount 5 the timer fires 11 times: 10
		// toggles, then the final enable.
		_Counter = RefreshCount * 2;
		_TW.Begin(Interval);
	}

	void Update() {
		if (_Grid != null) {
			if (_TW.IsEnabledAndOver) {
				_TW.End();
				_Counter--;
				if (_Counter < 0) {
					_Grid.enabled = true;
					enabled = false;
				} else {
					_Grid.enabled = !_Grid.enabled;
					_TW.Begin(Interval);
				}
			}
		} else {
			enabled = false;
		}
	}
}
