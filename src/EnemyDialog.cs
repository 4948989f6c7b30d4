/*
 * Singleton that paces enemy voice lines so enemies don't talk over each other. Name callouts wait
 * 1.5 seconds and are played from Update by a random person if the enemy who asked is still alive.
 * Other types play at once and block further lines for the clip's length, except death lines,
 * which ignore that block. Two fixed clips have their own 8-second cooldowns.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

public class EnemyDialog : MonoBehaviour {

	public static EnemyDialog Instance { get; private set; }
	public AudioClip ICanNotSeeHim;
	public AudioClip Laugh;

	EnemyDialogPerson[] _Persons;
	TimeWatch _ICanNotSeeItTW;
	TimeWatch _LaughTW;
	TimeWatch _IntervalTW;
	TimeWatch _NameTW;
	AudioSource _NameSource;
	bool _English;

	void Awake() {
		Instance = this;
		_Persons = GetComponentsInChildren<EnemyDialogPerson>();
	}

	void Start() {
		_English = Localization.Instance.SelectedLanguage.Name == "English";
	}

	void Update() {
		if (_NameTW.IsEnabledAndOver) {
			if (_NameSource != null && !_NameSource.GetComponent<Controller>().Health.IsDead) {
				// Integer Random.Range excludes the upper bound, so one of the first four persons
				// is picked.
				var person = _Persons[Random.Range(0, 4)];
				person.Play(_NameSource, EnemyDialogType.Names);
			}
			_NameTW.End();
			_NameSource = null;
		}
	}

	public void Play(AudioSource source, int personId, EnemyDialogType dialogType) {
		if (dialogType == EnemyDialogType.Names) {
			// Only the first request in each 1.5-second window is kept; later ones are dropped
			// until Update ends the watch.
			if (_NameTW.IsOver) {
				_NameTW.Begin(1.5f);
				_NameSource = source;
			}
		}
		else {
			if (_IntervalTW.IsOver || dialogType == EnemyDialogType.Dead) {
				SetPitch(source);
				var person = _Persons[Random.Range(0, 4)];
				float duration = person.Play(source, dialogType);
				// A person whose group is still cooling down returns 0, so the shared block ends
				// at once.
				_IntervalTW.Begin(duration);
			}
		}
	}

	public void PlayICanNotSeeHim(AudioSource source) {
		if (_ICanNotSeeItTW.IsOver) {
			SetPitch(source);
			Global.Instance.PlayOneShot(source, ICanNotSeeHim, SoundCategory.Voice);
			_ICanNotSeeItTW.Begin(8);
		}
	}

	public void Playlaugh(AudioSource source) {
		if (_LaughTW.IsOver) {
			SetPitch(source);
			Global.Instance.PlayOneShot(source, Laugh, SoundCategory.Voice);
			_LaughTW.Begin(8);
		}
	}

	/// <summary>
	/// Every line raises the pitch to 1.1 when English is selected and uses 1 otherwise.
	/// </summary>
	void SetPitch(AudioSource source) {
		if (_English)
			source.pitch = 1.1f;
		else
			source.pitch = 1;
	}

}
