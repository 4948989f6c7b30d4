/*
 * Pre-level page where the player switches paid utilities on or off before starting a level. Show
 * works out this run's prices, charges utilities carried over from the saved state on the page's
 * first Show, and calls Reload. Reload mirrors each on/off state into a button sprite and label.
 * ToggleActive buys or refunds one utility, and StartLevel saves the final choices before handing
 * over to the menu manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class StartGamePage : MenuPage 
{
    public LevelLoadManager LoadManager;

    public Sprite ActiveButton;
    public Sprite DeactiveButton;

    public Image[] ActivatesImage;
    public Text[] ActivatesText;
    public Text[] PriceText;

    /// <summary>
    /// Base prices by utility index. PriceText, ActivatesImage and ActivatesText each need an entry
    /// for every index.
    /// </summary>
    public int[] Prices = new int[] { 75000, 5000, 10000, 150000 };

    private bool[] _Utilities;

    private int[] _LocalPrices;

    //--------------------------------------------------------------------------------

    public override void Show()
    {
        base.Show();

        // Prices are copied afresh on each Show, so the area scaling below never builds up on the
        // public array.
        _LocalPrices = new int[Prices.Length];

        System.Array.Copy(Prices, _LocalPrices, _LocalPrices.Length);

        // Only utility 0 scales with the area's ScoreFactor, floored. With a factor of 0.5, 75000
        // + 37500 = 112500, which is then passed to Statics.Round with a step of 100.
        _LocalPrices[0] += Mathf.FloorToInt(_LocalPrices[0] * ((AreaData)Database.GetSelectedItem(ItemType.Area)).ScoreFactor);

        _LocalPrices[0] = Statics.Round(_LocalPrices[0], 100);

        for (int i = 0; i < _LocalPrices.Length; i++)
        {
            PriceText[i].text = TextManager.GetText(_LocalPrices[i]);
        }

        // Utilities left active from the last run are charged once, at the first Show for the new
        // run. Any the player can no longer afford are switched off.
        bool charge = _Utilities == null;
        _Utilities = Database.GetUtilities();

        for(int i = 0; charge && i < _Utilities.Length; i++)
        {
            if (_Utilities[i])
            {
                if (Database.CanBuy(_LocalPrices[i]))
                {
                    Database.Buy(_LocalPrices[i]);
                }
                else
                {
                    _Utilities[i] = false;
                }
            }
        }

        Reload();
    }

    public void ToggleActive(int index)
    {
        // Turning a utility off refunds the current local price and turning it on spends it. When
        // funds are short the buy page opens and the state stays as it was.
        if (_Utilities[index])
        {
            Database.Sell(_LocalPrices[index]);

            _Utilities[index] = false;
        }
        else if (Database.CanBuy(_LocalPrices[index]))
        {
            Database.Buy(_LocalPrices[index]);

            _Utilities[index] = true;
            
            if (GoogleAnalytics.Analytics != null)
            {
                GoogleAnalytics.Analytics.LogItem("Buy Utility", "Utility", (index + 1).ToString(), "Utility", _LocalPrices[index], 0, TextManager.CurrencyCode);
            }
        }
        else
        {
            Menu.ShowPage(SharedPages.Instance.BuyPage);
        }

        Reload();
    }

    private void Reload()
    {
        for (int i = 0; i < _Utilities.Length; i++)
        {
            if (_Utilities[i])
            {
                ActivatesImage[i].sprite = ActiveButton;
                ActivatesText[i].text = TextManager.GetText("Disable");
            }
            else
            {
                ActivatesImage[i].sprite = DeactiveButton;
                ActivatesText[i].text = TextManager.GetText("Enable");
            }
        }
    }
    
    public void StartLevel()
    {
        // Choices are saved before the level starts, so the next Show sees them as carried-over
        // utilities.
        Database.SetUtilities(_Utilities);
        
        ((MainMenuManager)Menu).StartLevel();
    }


}
