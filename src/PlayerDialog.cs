/*
 * Plays random player voice lines by type through the object's AudioSource, doing nothing while
 * the source is disabled or the player is dead. Each type has its own cooldown, so the same kind
 * of line can't repeat too soon while different kinds can overlap.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

[RequireComponent(typeof(AudioSource))]
public class PlayerDialog : MonoBehaviour {

	public AudioClip[] Happies;
	public AudioClip[] SwatStarts;
	public AudioClip[] SwatEnds;
	public AudioClip[] PainMediums;
	public AudioClip[] PainSmalls;
	public AudioClip[] FragOuts;
	public AudioClip[] Deads;
	
	AudioSource _Audio;
	PlayerHealth _Health;
	TimeWatch[] _Intervals;
	public float Interval = 2;



	void Awake() {
		_Audio = GetComponent<AudioSource>();
		_Health = GetComponent<PlayerHealth>();
		// There is one watch per dialog type, indexed by the type's integer value, so those values
		// must stay below seven.
		_Intervals = new TimeWatch[7];
	}
 
	public void Play(PlayerDialogType type) {
		
		if (!_Audio.enabled || _Health.IsDead)
			return;

		switch (type) {
			case PlayerDialogType.Happy:
				Play(Happies, (int)type);
				break;
			case PlayerDialogType.SwatEnd:
				Play(SwatEnds, (int)type);
				break;
			case PlayerDialogType.SwatStart:
				Play(SwatStarts, (int)type);
				break;
			case PlayerDialogType.PainMedium:
				Play(PainMediums, (int)type);
				break;
			case PlayerDialogType.PainSmall:
				Play(PainSmalls, (int)type);
				break;
			case PlayerDialogType.FragOut:
				Play(FragOuts, (int)type);
				break;
			case PlayerDialogType.Dead:
				Play(Deads, (int)type);
				break;
			default:
				break;
		}

	}

	void Play(AudioClip[] clips, int intervalIndex) {
		// Missing or empty arrays are skipped, and a null clip neither plays nor starts a
		// cooldown.
		if (clips == null || clips.Length == 0 || !_Intervals[intervalIndex].IsOver) return;
		var clip = clips[Random.Range(0, clips.Length)];
		if (clip != null) {
			Global.Instance.PlayOneShot(_Audio, clip, SoundCategory.Voice);
			// The cooldown is the larger of Interval and the clip length plus 0.2 s: a 3 s clip
			// with Interval 2 blocks that type for 3.2 s.
			_Intervals[intervalIndex].Begin(Mathf.Max(Interval,(clip.length + 0.2f)));
		}
	}

}
