/*
 * Animation-event target that forwards a footstep to the shared manager, using the assigned
 * AudioSource or, if none, the one on this object.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

public class FootStepSound : MonoBehaviour {

	public AudioSource Audio;

	void Awake() {
		if (Audio == null)
			Audio = GetComponent<AudioSource>();
	}

	public void PlayFootStep() {
		FootStepSoundManager.Instance.PlayFootStep(Audio);
	}

}
