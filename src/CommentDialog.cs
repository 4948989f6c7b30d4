/*
 * Dialog asking the player to rate the game, with submit, reject and feedback actions. On the
 * Bazzar market it starts the login-check service on Show and releases it on Hide. There, Submit
 * opens the rate page only once the player is logged in; other markets open it at once. When Exit
 * is set, the back button reads Quit instead of Later, and each action that closes the dialog also
 * quits the game.
 */
using Skill.Android;
using UnityEngine.UI;

public class CommentDialog : Dialog
{
    public InfoDialog Info;
    public Text BackText;

    public bool Exit { get; set; }
    public override void Show()
    {
        base.Show();
        if (AndroidUtil.Instance.Market == AndroidUtil.MarketType.Bazzar)
        {
            AndroidUtil.Instance.InitLoginCheckService();
        }
        if (Exit)
        {
            BackText.text = TextManager.GetText("Quit");
        }
        else
        {
            BackText.text = TextManager.GetText("Later");
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (AndroidUtil.Instance.Market == AndroidUtil.MarketType.Bazzar)
        {
            AndroidUtil.Instance.ReleaseLoginCheckService();
        }
    }

    public void Submit()
    {
        bool submited = false;
        if (AndroidUtil.Instance.Market == AndroidUtil.MarketType.Bazzar)
        {
            // The service is initialized again right before the login check.
            AndroidUtil.Instance.InitLoginCheckService();
            if (AndroidUtil.Instance.IsBazzarLoggedIn())
            {
                AndroidUtil.Instance.OpenRatePage();
                submited = true;
            }
            else
            {
                // Not logged in: the dialog stays open and an info message asks the player to log
                // in.
                submited = false;
                Info.Show(Skill.Framework.Localization.Instance.GetText("PleaseLoginBazaar", 0));
            }
        }
        else
        {
            AndroidUtil.Instance.OpenRatePage();
            submited = true;
        }
        if (submited)
        {
            // Recorded only after the rate page has been opened.
            Database.IsCommented = true;
            Back();
            if (Exit)
            {
                ((MainMenuManager)Menu).QuitGame();
            }
        }
    }

    public void Reject()
    {
        Back();
        if (Exit)
        {
            ((MainMenuManager)Menu).QuitGame();
        }
    }

    public void Feedback()
    {
        ((MainMenuManager)Menu).ContactUs();
        Back();
        if (Exit)
        {
            ((MainMenuManager)Menu).QuitGame();
        }
    }
}
