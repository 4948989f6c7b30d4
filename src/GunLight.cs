/*
 * Shows a gun light for Duration seconds each time the object is enabled, if the global gun-light
 * setting allows it, then hides the light.
 */
using UnityEngine;
using Skill.Framework;

public class GunLight : MonoBehaviour {
	static float LightRange = 3;
	static float LightIntensity = 2;

	Light _Light;
	TimeWatch _DisableTW;

	public GameObject Light;
	public float Duration = 0.3f;
	public bool UseStatics = true;

	void Start() {
		Check();
	}

	void OnEnable() {
		Check();
	}

	/// <summary>
	/// With UseStatics set, the light's range and intensity are overwritten by static values that
	/// every instance shares.
	/// </summary>
	void Check() {
		if (UseStatics) {
			if (_Light == null) {
				_Light = Light.GetComponent<Light>();
			}
			_Light.range = LightRange;
			_Light.intensity = LightIntensity;
		}

		Light.SetActive(GlobalSettings.GunLight);
		_DisableTW.Begin(Duration, false);
	}

	void Update() {
		if (_DisableTW.IsEnabledAndOver) {
			_DisableTW.End();
			Light.SetActive(false);
		}
	}
}
