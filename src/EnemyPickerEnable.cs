/*
 * Sets the shared EnemyPicker's enabled flag from Enable once, at start.
 */
using UnityEngine;
using Skill.Framework;

public class EnemyPickerEnable : MonoBehaviour {
	public bool Enable;

	void Start() {
		EnemyPicker.Instance.enabled = Enable;
	}
}
