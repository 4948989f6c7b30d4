/*
 * Sells one upgrade track with a price per level. SetData copies the price list into SafeInt
 * values and sets the starting level. UpdateInfo shows the next price and a progress fill, or
 * disables buying once every level is owned. Buy checks funds and opens a confirmation dialog, or
 * opens the shared buy page when funds fall short. ConfirmBuy checks again, charges the price,
 * advances Level and refreshes the display.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpgrade : MonoBehaviour
{
    public Dialog ConfirmDialog;
    public Text Price;
    public GameObject PriceInfo;
    public Button BuyButton;
    public Image State;
    public Text Title;

    /// <summary>
    /// Index into _Prices of the next level to buy. A value equal to the price count means the
    /// track is complete.
    /// </summary>
    public int Level { get; private set; }

    SafeInt[] _Prices;
    public string TitleKey = "WPPower";
    public string DescKey = "Desc";

    public void SetData(int[] prices, int levelIndex)
    {
        _Prices = new SafeInt[prices.Length];

        for (int i = 0; i < _Prices.Length; i++)
        {
            _Prices[i] = prices[i];
        }

        Level = levelIndex;

        UpdateInfo();
        Title.text = TextManager.GetText(TitleKey);
    }


    void UpdateInfo()
    {
        // With 4 prices and Level 4, the price is hidden, the button disabled and the fill full.
        if (Level >= _Prices.Length)
        {
            PriceInfo.SetActive(false);

            BuyButton.interactable = false;
            State.fillAmount = 1f;
        }
        else
        {
            // Negative levels are clamped to 0, but only in this branch.
            if (Level < 0)
            {
                Level = 0;
            }

            PriceInfo.SetActive(true);

            BuyButton.interactable = true;

            Price.text = TextManager.GetFormatedPrice(_Prices[Level]);
            // The fill counts levels already bought. For example, Level 1 of 4 prices gives 0.25.
            State.fillAmount = ((float)Level) / ((float)_Prices.Length);
        }
    }

    public void Buy()
    {
        if (Level >= 0 && Level < _Prices.Length)
        {
            int price = _Prices[Level];
            // A price of 0 or less makes Buy do nothing.
            if (price > 0)
            {
                if (Database.CanBuy(price))
                {
                    if (((TextManager)Localization.Instance).Persian)
                    {
                        // The shown level is Level+1, capped at the price count. The Persian
                        // layout puts the number before the word.
                        string levelText = string.Format("{0} {1}", Mathf.Min(_Prices.Length, (Level + 1)), Localization.Instance.GetText("Level"));
                        ConfirmDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}\n", TextManager.GetText(price), TextManager.GetText("Price"), levelText) + Localization.Instance.GetText(DescKey, 2));
                    }
                    else
                    {
                        string levelText = string.Format("{1} {0}", Mathf.Min(_Prices.Length, (Level + 1)), Localization.Instance.GetText("Level"));
                        ConfirmDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{2}    {1} : {0}\n", TextManager.GetText(price), TextManager.GetText("Price"), levelText) + Localization.Instance.GetText(DescKey, 2));
                    }
                }
                else
                {
                    SharedPages.Instance.BuyPage.Menu.ShowPage(SharedPages.Instance.BuyPage);
                }
            }
        }
    }

    void ConfirmBuy()
    {
        if (Level >= 0 && Level < _Prices.Length)
        {
            int price = _Prices[Level];
            if (price > 0)
            {
                // Funds are checked again because this runs later, as the dialog's callback.
                if (Database.CanBuy(price))
                {
                    Database.Buy(_Prices[Level]);
                    Level++;

                    UpdateInfo();

                    if (GoogleAnalytics.Analytics != null)
                        GoogleAnalytics.Analytics.LogItem("Buy Upgrade", Title.text, name, "Upgrade", price, 0, TextManager.CurrencyCode);
                }
            }
        }
    }

}
