/*
 * Singleton that plays a randomly chosen music prefab: Persian prefabs when Persian is selected,
 * English ones otherwise. Play destroys any previous music object and triggers Start on the new
 * one. End waits DelayEnd seconds, after which Update triggers End on the controller.
 */
using Skill.Framework.Audio;
using Skill.Framework;
using UnityEngine;

public class GameMusicPlayer : MonoBehaviour {

	public static GameMusicPlayer Instance { get; private set; }
	public GameObject[] Prefabs;
	public GameObject[] EnglishPrefabs;
	public float DelayEnd = 2;
	AudioController _Controller;
	TimeWatch _DelayEndTW;
	GameObject[] _Prefabs;

	void Awake() {
		Instance = this;
		if ((Localization.Instance.SelectedLanguage.Name == "Persian"))
			_Prefabs = Prefabs;
		else
			_Prefabs = EnglishPrefabs;
	}

	void Update() {
		if (_DelayEndTW.IsEnabledAndOver) {
			_DelayEndTW.End();
			_Controller["End"].Set();
		}
	}

	public void Play() {
		if (_Controller != null)
			Destroy(_Controller.gameObject);
		var musicObject = Instantiate(_Prefabs[Random.Range(0, _Prefabs.Length)]);
		_Controller = musicObject.GetComponent<AudioController>();
		_Controller["Start"].Set();
	}

	public void End() {
		_DelayEndTW.Begin(DelayEnd);
	}

}
