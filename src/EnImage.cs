/*
 * Swaps the attached Image's sprite for En at start when the language is English; otherwise the
 * sprite is left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class EnImage : MonoBehaviour
{
    public Sprite En;

    private void Start()
    {
        if (Skill.Framework.Localization.Instance.SelectedLanguage.Name == "English")
        {
            GetComponent<Image>().sprite = En;
        }
    }
}
