/*
 * Dialog that edits the saved player name and then submits the score under it.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;
using Skill.Framework.Text;

public class GetNameDialog : Dialog
{
    public GameScoreboardPage ScoreboardPage;
    public InputField Input;

    public void EndEdit()
    {
        // Text typed while Persian is selected is run through Persian.Convert when editing ends.
        if (Localization.Instance.SelectedLanguage.Name == "Persian")
        {
            Input.text = Persian.Convert(Input.text);
        }
    }

    public void Ok()
    {
        // The name is stored before Submit so that GetPostFields reads the new value.
        GlobalSettings.MyInstance.SavedName = Input.text;
        
        Back();

        ScoreboardPage.Submit();
    }

    public override void Show()
    {
        base.Show();

        Input.text = GlobalSettings.MyInstance.SavedName;
    }
}
