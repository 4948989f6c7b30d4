/*
 * Shows the selected booster's sprite on this object's Image. The sprite is loaded at Start, and
 * other code can swap it through the static Instance and Reload.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class BoosterImage : MonoBehaviour {

    void Awake() {
        Instance = this;
    }

    void Start() {
        Reload(Database.GetSelectedItem(ItemType.Booster));
    }

    void OnDestroy() {
        // Clears the handle only while this object is still the registered one, so a newer object
        // registered in its own Awake is not wiped.
        if (Instance == this) {
            Instance = null;
        }
    }

    public void Reload(ItemData data) {
        // Null data keeps the current sprite.
        if (data != null) {
            var image = GetComponent<Image>();
            image.sprite = data.Image;
        }
    }

    public static BoosterImage Instance { get; private set; }
}
