/*
 * Plays a shared click sound when the Button on the same object is clicked, chosen by an index
 * into ButtonSoundManager's clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour {

    public int SoundIndex;

    void Start() {
        // Without a Button on the object, the component does nothing.
        Button button = GetComponent<Button>();
        if (button != null) {
            button.onClick.AddListener(Click);
        }
    }

    void Click() {
        ButtonSoundManager.Play(SoundIndex);
    }
}
