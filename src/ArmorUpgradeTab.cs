/*
 * Armor tab of the upgrade screen: shows the armor price and unlock level, blocks the upgrade
 * controls until armor is unlocked, and saves the three upgrade levels. The armor state is read
 * once, on the first Show, into _AU. Save writes the levels back into it, and the purchase path
 * sets the bought flag, saves and then persists the game.
 */
using UnityEngine;
using Skill.Framework;
using UnityEngine.UI;

public class ArmorUpgradeTab : UpgradeTab {

    public GameObject BlockUpgrades;
    public LevelUpgrade Reload;
    public LevelUpgrade Power;
    public LevelUpgrade Score;
    public Text PriceText;
    public Text UnlockXpText;
    /// <summary>
    /// Guards Save so that it never writes back a state that Show has not loaded.
    /// </summary>
    private bool _Showed = false;
    private SaveGame.ArmorUpgrade _AU;

    public override void Show() {
        base.Show();
        // Loaded only once; later shows keep the in-memory state and the controls as they were.
        if (!_Showed) {
            _Showed = true;
            _AU = Database.GetArmorState();
            UnlockXpText.text = TextManager.GetText(Database.ArmorPrice.UnlockXp);
            PriceText.text = TextManager.GetText(Database.ArmorPrice.SafePrice);
            // The overlay hides the upgrades while armor is locked.
            BlockUpgrades.SetActive(!Database.IsArmorUnlocked());
            Reload.SetData(Database.ArmorPrice.GetSafeReloadTime(), _AU.ReloadTimeLevel);
            Power.SetData(Database.ArmorPrice.GetSafePower(), _AU.PowerLevel);
            Score.SetData(Database.ArmorPrice.GetSafeScoreFactor(), _AU.ScoreFactorLevel);
        }
    }

    public override void Save() {
        if (_Showed) {
            _AU.ReloadTimeLevel = Reload.Level;
            _AU.PowerLevel = Power.Level;
            _AU.ScoreFactorLevel = Score.Level;

            Database.SetArmorState(_AU);
        }
    }

    /// <summary>
    /// A bought armor ignores the button; an unaffordable one opens the purchase page instead of
    /// the dialog.
    /// </summary>
    public void Buy() {
        if (!_AU.Bought) {
            int p = Database.ArmorPrice.SafePrice;
            if (Database.CanBuy(p)) {
                Page.Menu.DefaultDialog.Show(AcceptBuy, TextManager.GetText("AYS"), GetBuyString(p));
            }
            else {
                Page.Menu.ShowPage(SharedPages.Instance.BuyPage);
            }
        }
    }

    void AcceptBuy() {
        // Rechecked because the dialog may stay open while funds change.
        if (!_AU.Bought) {
            int p = Database.ArmorPrice.SafePrice;
            if (Database.CanBuy(p)) {
                Database.Buy(p);
                // The flag is set before Save so that SetArmorState stores it together with the
                // current levels; SaveGame then persists them.
                _AU.Bought = true;
                Save();
                Database.SaveGame();
                BlockUpgrades.SetActive(false);
                if (GoogleAnalytics.Analytics != null) {
                    GoogleAnalytics.Analytics.LogItem("Buy Armor", "Armor", "ArmorItem", "Equipments", p, 0L, TextManager.CurrencyCode);
                }
            }
        }
    }
}
