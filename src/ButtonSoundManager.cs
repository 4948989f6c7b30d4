/*
 * Holds the click sound clips and a static handle to the active instance, so any button can play a
 * clip through the static Play without holding a reference to it.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;

[RequireComponent(typeof(AudioSource))]
public class ButtonSoundManager : MonoBehaviour {

    public AudioClip[] Clips;

    static ButtonSoundManager _Instance;

    AudioSource _Audio;

    void Awake() {
        _Instance = this;
        _Audio = GetComponent<AudioSource>();
    }

    void OnDestroy() {
        if (_Instance == this) {
            _Instance = null;
        }
    }

    public static void Play(int index) {
        // A missing manager or an out-of-range index is ignored without any error.
        if (_Instance != null && index >= 0 && index < _Instance.Clips.Length) {
            // Each clip plays as a one-shot in the FX category through Global.
            Global.Instance.PlayOneShot(_Instance._Audio, _Instance.Clips[index], SoundCategory.FX);
        }
    }

}
