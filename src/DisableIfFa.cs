/*
 * Hides its object at start when the selected language is Persian.
 */
using UnityEngine;

public class DisableIfFa : MonoBehaviour
{
    private void Start()
    {
        if (Skill.Framework.Localization.Instance.SelectedLanguage.Name == "Persian")
        {
            gameObject.SetActive(false);
        }
    }
}
