/*
 * Moves its RectTransform anchors to AnchorMin and AnchorMax at start when the language is
 * English; otherwise, or with no RectTransform, the anchors are left unchanged.
 */
using UnityEngine;

public class EnPosition : MonoBehaviour
{
    public Vector2 AnchorMin;
    public Vector2 AnchorMax;

    private void Start()
    {
        if (Skill.Framework.Localization.Instance.SelectedLanguage.Name == "English")
        {
            RectTransform rt = GetComponent<RectTransform>();
            if (rt != null)
            {
                rt.anchorMin = AnchorMin;
                rt.anchorMax = AnchorMax;
            }
        }
    }
}
