/*
 * Share dialog that sends the game's cover image and localized invite text through NativeShare,
 * picking the Persian or English texture by language. When Exit is set, the back label reads
 * "Quit" and every action quits the game after closing the dialog. Otherwise every action only
 * closes it. Each share is logged to Google Analytics when analytics is present.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Android;
using Skill.Framework;

[RequireComponent(typeof(NativeShare))]
public class InviteDialog : Dialog
{
	public Text BackText;
	
    public Texture2D TextureFa;
    public Texture2D TextureEn;

    public bool png;
	
    public string Filename = "EnemyNightmare_Cover";
	
    public string TextKey;
    public string UrlKey;
    public string SubjectKey;
    
    private NativeShare _NativeShare;

    public bool Exit { get; set; }

	public override void Show()
	{
		base.Show();

		if(Exit)
			BackText.text = TextManager.GetText("Quit");
		else
			BackText.text = TextManager.GetText("Later");
	}

    public void ShareGame()
    {
        // The NativeShare component is fetched on the first share; RequireComponent ensures it
        // exists.
        if (_NativeShare == null)
            _NativeShare = GetComponent<NativeShare>();

        if (((TextManager)Localization.Instance).Persian)
        {
            // For the market type tested here, the text and URL keys get that market's suffix,
            // while the subject key stays the same.
            if (Skill.Android.AndroidUtil.Instance.Market == AndroidUtil.MarketType.Myket)
                _NativeShare.ShareTexture(false, png, TextureFa,Filename,
                            TextManager.GetText(TextKey + "Myket"),
                            TextManager.GetText(UrlKey + "Myket"),
                            TextManager.GetText(SubjectKey));
            else
                _NativeShare.ShareTexture(false, png, TextureFa,Filename,
                            TextManager.GetText(TextKey),
                            TextManager.GetText(UrlKey),
                            TextManager.GetText(SubjectKey));
        }
        else
        {
            _NativeShare.ShareTexture(false, png, TextureEn,Filename,
                        TextManager.GetText(TextKey),
                        TextManager.GetText(UrlKey),
                        TextManager.GetText(SubjectKey));
        }

        if (GoogleAnalytics.Analytics != null)
            GoogleAnalytics.Analytics.LogSocial("Unknown", "Invite", string.Empty);
    }

    public void Invite()
    {
		ShareGame();

        // The dialog closes before quitting, so Back runs even when the game then exits.
        Back();

		if(Exit)
			((MainMenuManager)Menu).QuitGame();
    }

    public void Reject()
    {
        Back();

		if(Exit)
			((MainMenuManager)Menu).QuitGame();
    }
	
	public void Feedback()
	{
		((MainMenuManager)Menu).ContactUs();

        Back();

		if(Exit)
			((MainMenuManager)Menu).QuitGame();
	}
}
