/*
 * Upgrade tab for the change-character feature: a one-time purchase that unlocks it, plus a
 * recharge level the player can raise. The first Show reads the saved state and fills the price
 * and the recharge upgrade. Every Show toggles the overlay that blocks upgrades while the feature
 * is locked. Save writes the recharge level back only after the tab has been shown, and buying
 * goes through a confirmation dialog before any credits are spent.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework.ModernUI;
public class ChangeCharacterUpgradeTab : UpgradeTab
{
    public GameObject BlockUpgrades;
    public LevelUpgrade Recharge;
    public Text PriceText;
    /// <summary>
    /// _Showed guards both the one-time load of _CU and Save.
    /// </summary>
    private bool _Showed;
    private SaveGame.ChangeCharUpgrade _CU;

    public override void Show()
    {
        base.Show();
        if (!_Showed)
        {
            _Showed = true;
            _CU = Database.GetChangeCharState();

            PriceText.text = TextManager.GetText(Database.ChangeCharacterPrice.SafePrice);
            Recharge.SetData(Database.ChangeCharacterPrice.GetSafeRecharges(), _CU.RechargeLevel);

        }
        BlockUpgrades.SetActive(!Database.IsChangeCharacterUnlocked());
    }
    public override void Save()
    {
        if (_Showed)
        {
            _CU.RechargeLevel = Recharge.Level;
            Database.SetChangeCharState(_CU);
        }
    }
    public void Buy()
    {
        // Does nothing once the feature is bought.
        if (!_CU.Bought)
        {
            int price = Database.ChangeCharacterPrice.SafePrice;
            if (Database.CanBuy(price))
            {
                Page.Menu.DefaultDialog.Show(AcceptBuy, TextManager.GetText("AYS"), GetBuyString(price));
            }
            else
            {
                Page.Menu.ShowPage(SharedPages.Instance.BuyPage);
            }
        }
    }
    private void AcceptBuy()
    {
        if (!_CU.Bought)
        {
            int price = Database.ChangeCharacterPrice.SafePrice;
            if (Database.CanBuy(price))
            {
                Database.Buy(price);
                // Marking it bought and calling Save before SaveGame puts both the purchase and
                // the current recharge level into what is saved.
                _CU.Bought = true;
                Save();
                Database.SaveGame();
                // Hides the overlay directly, without waiting for the next Show.
                BlockUpgrades.SetActive(false);
                if (GoogleAnalytics.Analytics != null)
                {
                    GoogleAnalytics.Analytics.LogItem("Buy ChangeCharacter", "ChangeCharacter", "ChangeCharacterItem", "Equipments", price, 0, TextManager.CurrencyCode);
                }
            }
        }
    }
}
