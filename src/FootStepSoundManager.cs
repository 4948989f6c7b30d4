/*
 * Persistent singleton that plays a random footstep clip for the current location's ground
 * material. The clip arrays sit in a table indexed by the GroundMaterial value. ChangeLocation
 * must be called after a location change to pick the row that later steps use.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

public class FootStepSoundManager : MonoBehaviour {

	public static FootStepSoundManager Instance { get; private set; }
	public AudioClip[] DirtSteps;
	public AudioClip[] WaterSteps;
	public AudioClip[] MetalSteps;
	public AudioClip[] WoodSteps;
	AudioClip[][] _Steps;
	int _Index;

	void Awake() {
		// A second copy, for example one in a newly loaded scene, destroys itself so the first
		// instance and its table survive.
		if (Instance != null) {
			Destroy(gameObject);
		}
		else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
			_Steps = new AudioClip[4][];
			_Steps[(int)GroundMaterial.Dirt] = DirtSteps;
			_Steps[(int)GroundMaterial.Water] = WaterSteps;
			_Steps[(int)GroundMaterial.Metal] = MetalSteps;
			_Steps[(int)GroundMaterial.Wood] = WoodSteps;
		}
	}

	public void PlayFootStep(AudioSource source) {
		// Steps in the first second after a level loads are silent, as are steps made while no
		// location is current.
		if (Time.timeSinceLevelLoad > 1) {
			if (LocationHost.CurrentLocation != null)
				PlayFootStep(source, _Steps[_Index]);
		}
	}

	void PlayFootStep(AudioSource source, AudioClip[] clips) {
		if (clips != null && clips.Length > 0) {
			var clip = clips[Random.Range(0, clips.Length)];
			if (clip != null) {
				Global.Instance.PlayOneShot(source, clip, SoundCategory.FX);
			}
		}
	}

	public void ChangeLocation() {
		_Index = (int)(LocationHost.CurrentLocation.PlayerGround);
	}

}
