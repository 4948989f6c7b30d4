/*
 * One enemy voice: holds clip groups keyed by dialog type and plays from the first group that
 * matches the requested type. It returns the clip length, or 0 when nothing played.
 */
using UnityEngine;
using Skill.Framework.Audio;

public class EnemyDialogPerson : MonoBehaviour {

	public int PersonId;
	public AudioGroup[] AudioGroups;

	public float Play(AudioSource source, EnemyDialogType dialogType) {

		foreach (var group in AudioGroups) {
			if (group.Type == dialogType) {
				return group.Play(source);
			}
		}
		return 0;
	}

	[System.Serializable]
	public class AudioGroup {

		public string Name;
		public EnemyDialogType Type;
		public AudioClip[] Clips;
		public float Interval = 5;
		Skill.Framework.TimeWatch _IntervalTW;

		/// <summary>
		/// Each group's cooldown starts even when no clip plays because the source is null or the
		/// array is empty. A call during the cooldown returns 0.
		/// </summary>
		public float Play(AudioSource source) {
			if (_IntervalTW.IsOver) {
				_IntervalTW.Begin(Interval);
				if (source != null) {
					if (Clips != null && Clips.Length > 0) {
						var clip = Clips[Random.Range(0, Clips.Length)];
						Skill.Framework.Global.Instance.PlayOneShot(source, clip,
							SoundCategory.Voice);
						return clip.length;
					}
				}
			}
			return 0;
		}

	}

}
