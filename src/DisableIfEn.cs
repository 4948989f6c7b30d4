/*
 * Hides its object at start when the selected language is English.
 */
using UnityEngine;

public class DisableIfEn : MonoBehaviour
{
    private void Start()
    {
        if (Skill.Framework.Localization.Instance.SelectedLanguage.Name == "English")
        {
            gameObject.SetActive(false);
        }
    }
}
