/*
 * Shows the mortar's unlock XP, its price and three upgrade levels, and handles buying the mortar.
 * Show loads the saved mortar state once and fills the recharge, damage and count upgrades from
 * the price table. Save copies their levels back into that state and writes it to the Database.
 * Buying goes through a confirmation dialog whose callback checks again before paying.
 */
using UnityEngine;
using UnityEngine.UI;

public class MortarUpgradeTab : UpgradeTab
{
    public GameObject BlockUpgrades;
    public LevelUpgrade Recharge;
    public LevelUpgrade Damage;
    public LevelUpgrade Count;
    public Text PriceText;
    public Text UnlockXpText;

    /// <summary>
    /// Set by the first Show; until then _MU is not loaded, so Save writes nothing.
    /// </summary>
    bool _Showed;

    SaveGame.MortarUpgrade _MU;

    public override void Show()
    {
        base.Show();

        if (!_Showed)
        {
            _Showed = true;

            _MU = Database.GetMortarState();

            UnlockXpText.text = TextManager.GetText(Database.MortarPrice.UnlockXp);
            PriceText.text = TextManager.GetText(Database.MortarPrice.SafePrice);

            // The blocker covers the upgrades while the mortar is locked and is removed after a
            // purchase.
            BlockUpgrades.SetActive(!Database.IsMortarUnlocked());
            Recharge.SetData(Database.MortarPrice.GetSafeRecharges(), _MU.RechargeLevel);
            Damage.SetData(Database.MortarPrice.GetSafeDamages(), _MU.PowerLevel);
            Count.SetData(Database.MortarPrice.GetSafeCounts(), _MU.CountLevel);
        }
    }

    public override void Save()
    {
        if (_Showed)
        {
            _MU.RechargeLevel = Recharge.Level;
            _MU.PowerLevel = Damage.Level;
            _MU.CountLevel = Count.Level;

            Database.SetMortarState(_MU);
        }
    }

    public void Buy()
    {
        if (!_MU.Bought)
        {
            var price = Database.MortarPrice.SafePrice;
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

    void AcceptBuy()
    {
        if (!_MU.Bought)
        {
            var price = Database.MortarPrice.SafePrice;

            if (Database.CanBuy(price))
            {
                Database.Buy(price);

                _MU.Bought = true;
                // Save stores the Bought flag with the current levels before the whole game is
                // saved.
                Save();
                Database.SaveGame();

                BlockUpgrades.SetActive(false);

                if (GoogleAnalytics.Analytics != null)
                {
                    GoogleAnalytics.Analytics.LogItem("Buy Mortar", "Mortar", "MortarItem", "Equipments", price, 0, TextManager.CurrencyCode);
                }
            }
        }
    }
}
