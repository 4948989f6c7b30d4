/*
 * Fills its Text with the localized reward message for the booster held by the game controller,
 * followed by that booster's description in guillemets in its own paragraph. Nothing happens when
 * there is no booster or no Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class BoosterRewardText : MonoBehaviour {

    void Start() {
        if (GameController.Instance.BoosterItem != null) {
            var text = GetComponent<Text>();
            if (text != null) {
                var format = Localization.Instance.GetText("BoosterReward");
                var booster = Database.GetBooster(GameController.Instance.BoosterItem.BoosterType);
                // The localized format needs a {0} placeholder, which receives the booster name.
                var msg = string.Format(format, TextManager.GetText(booster.KeyName));
                text.text = msg + "\n\n«" + Localization.Instance.GetText(booster.KeyDesc) + "»";
            }
        }
    }
}
