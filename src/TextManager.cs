/*
 * The game's localization component. A Persian flag picks the language at startup and decides
 * whether numbers are drawn with Persian digits through Skill.Framework.Text.Persian. The static
 * helpers wrap Localization.Instance for text lookup and cast it to TextManager to read the flag,
 * so a TextManager must be the active Localization instance.
 */
using UnityEngine;
using Skill.Framework;
using System.Text;
using Skill.Framework.Text;

public class TextManager : Localization 
{
	public bool Persian = true;

    public static TextManager MyInstance
    {
		get{
            return (TextManager)Localization.Instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();

		// Only the object that became Localization.Instance in base.Awake selects the language.
		if (Localization.Instance == this)
		{
			if (Persian)
			{
				SelectLanguage("Persian");
			}
			else
			{
				SelectLanguage("English");
			}
		}
    }

    //--------------------------------------------------------------------------------
    
    public static string GetText(string key)
    {
        return Localization.Instance.GetText(key);
    }

    public static string GetText(int number)
    {
        if(MyInstance.Persian)
        {
            return Skill.Framework.Text.Persian.Convert(number);
        }
        else
        {
            return number.ToString();
        }
    }

    /// <summary>
    /// The long overload converts the number's string form, while the int overload passes the int
    /// itself.
    /// </summary>
    public static string GetText(long number)
    {
        if(MyInstance.Persian)
        {
            return Skill.Framework.Text.Persian.Convert(number.ToString());
        }
        else
        {
            return number.ToString();
        }
    }

    public static string NotEnoughCredits
    {
        get
        {
            return Localization.Instance.GetText("NotEnoughCredits");
        }
    }

    public static string Buy
    {
        get
        {
            return Localization.Instance.GetText("Buy");
        }
    }

    public static string Bought
    {
        get
        {
            return Localization.Instance.GetText("Bought");
        }
    }
    
    public static string GetFormatedPrice(int price)
    {
        // "#,##0" groups thousands and keeps at least one digit, so 75000 gives "75,000" and 0
        // gives "0". In Persian mode each digit character is then replaced by its converted form,
        // and the separators stay.
        string formatted = price.ToString("#,##0");

        if(MyInstance.Persian)
        {
			formatted = formatted.Replace ("0", GetText (0));
			formatted = formatted.Replace ("1", GetText (1));
			formatted = formatted.Replace ("2", GetText (2));
			formatted = formatted.Replace ("3", GetText (3));
			formatted = formatted.Replace ("4", GetText (4));
			formatted = formatted.Replace ("5", GetText (5));
			formatted = formatted.Replace ("6", GetText (6));
			formatted = formatted.Replace ("7", GetText (7));
			formatted = formatted.Replace ("8", GetText (8));
			formatted = formatted.Replace ("9", GetText (9));
        }

        return formatted;
    }

    /// <summary>
    /// Splits seconds into minutes and seconds without zero padding, so 125 gives "2:5" and 60
    /// gives "1:0".
    /// </summary>
    public static string GetTimeFormat(int time)
    {
        return string.Format("{0}:{1}", time / 60, time % 60);
    }

	/// <summary>
	/// Currency code passed to the analytics purchase logs.
	/// </summary>
	public static string CurrencyCode {
		get {
			return MyInstance.Persian ? "Rial" : "USD";
		}
	}
}
