/*
 * Button that opens a help dialog with localized text keyed by the top menu page's name, and does
 * nothing when there is no page or no text.
 */
using UnityEngine;
using Skill.Framework;

public class HelpButton : MonoBehaviour
{
    public MenuManager Menu;
    public Dialog HelpDialog;

    public void ShowDialog()
    {
        if (Menu.TopPage != null)
        {
            var text = Localization.Instance.GetText(Menu.TopPage.name, 1);

            if (!string.IsNullOrEmpty(text))
            {
                HelpDialog.Show(null, string.Empty, text);
            }
        }
    }
}
