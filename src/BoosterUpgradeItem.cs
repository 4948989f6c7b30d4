/*
 * One row of the booster tab: shows a booster's name, icon, price, level progress and equip state,
 * and handles buying, upgrading and equipping it. SetData loads the saved level record and the
 * item data, and UpdateInfo and UpdateEquipState refresh the widgets after each change. Buy opens
 * a confirmation dialog whose callback ConfirmBuy rechecks the conditions. It then either buys the
 * booster and equips it, or raises its level by one and stores it. Equip changes the global
 * selection and asks the owning tab to refresh every row.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class BoosterUpgradeItem : MonoBehaviour {

    public Text Title;
    public Text Price;
    public Image State;
    public Text BuyText;
    public Image Icon;
    public Image Border;
    public Color SelectedColor;
    public GameObject PriceInfo;
    public Button BuyButton;
    public Button EquipButton;
    public Text EquipText;

    /// <summary>
    /// Saved level record for this booster; Level counts the upgrades bought so far and indexes the
    /// next upgrade price.
    /// </summary>
    SaveGame.BoosterUpgrade _BU;
    BoosterData _Data;

    public BoosterUpgradeTab Owner { get; set; }

    public int Id { get; private set; }

    public void SetData(int boosterid) {
        _BU = Database.GetBoosterState(boosterid);
        _Data = Database.GetItem(boosterid, ItemType.Booster) as BoosterData;

        Title.text = TextManager.GetText(_Data.KeyName);
        Icon.sprite = _Data.Image;

        UpdateInfo();
    }

    void UpdateInfo() {
        if (Database.IsBougth(_Data)) {
            BuyText.text = TextManager.GetText("Upgrade");
            // A level at or past the end of the price list means fully upgraded: no price is shown
            // and the upgrade button is disabled.
            if (_BU.Level >= _Data.SafePrices.Length) {
                PriceInfo.SetActive(false);
                BuyButton.interactable = false;
            }
            else {
                // A negative level is clamped to 0 so that it can index the price list.
                if (_BU.Level < 0) {
                    _BU.Level = 0;
                }
                Price.text = TextManager.GetFormatedPrice((int)_Data.SafePrices[_BU.Level]);
                BuyButton.interactable = true;
            }
            // The fill is level divided by count; for example, level 2 with 4 prices fills half
            // the bar.
            UpdateStateText(_BU.Level, _Data.Prices.Length);
        }
        else {
            BuyText.text = TextManager.GetText("Buy");
            BuyButton.interactable = true;
            Price.text = TextManager.GetFormatedPrice((int)_Data.SafePrice);
            // A booster that isn't bought shows empty progress.
            UpdateStateText(0, _Data.Prices.Length);
        }
        UpdateEquipState();
    }

    void UpdateStateText(int level, int count) {
        State.fillAmount = (float)level / count;
    }

    public void UpdateEquipState() {
        if (Database.IsBougth(_Data)) {
            // The equipped booster gets a disabled button, white text and the SelectedColor
            // border.
            EquipButton.interactable = Database.GetSelectedItemId(ItemType.Booster) != _Data.Id;
            EquipText.color = EquipButton.interactable ? Color.black : Color.white;
            Border.color = EquipButton.interactable ? Color.white : SelectedColor;
        }
        else {
            // Boosters that aren't bought get a faded grey equip label.
            EquipText.color = new Color(0.2f, 0.2f, 0.2f, 0.5f);
            EquipButton.interactable = false;
            Border.color = Color.white;
        }
    }

    public void Equip() {
        if (Database.IsBougth(_Data)) {
            Database.SetSelectedItem(_Data);
            // Refreshes every row so the previously equipped booster enables its equip button
            // again.
            Owner.UpdateEquipStates();
        }
    }

    public void Buy() {
        if (Database.IsBougth(_Data)) {
            // Prices bounds the level here while SafePrices supplies the value, so both lists must
            // be the same length.
            if (_BU.Level < _Data.Prices.Length) {
                int p = (int)_Data.SafePrices[_BU.Level];
                if (p > 0) {
                    if (Database.CanBuy(p)) {
                        if (((TextManager)Localization.Instance).Persian) {
                            // Mathf.Min with a single argument returns that argument, so the
                            // dialog shows the next level; for example, level 0 shows 1.
                            var levelText = string.Format("{0} {1}", Mathf.Min(_BU.Level + 1), Localization.Instance.GetText("Level", 0));
                            Owner.Page.Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}\n", TextManager.GetText(p), TextManager.GetText("Price"), levelText) 
                                + Localization.Instance.GetText(_Data.UpgradeDesc)
                                );
                        }
                        else {
                            // Text for other languages puts the level first and reverses the order
                            // of the price and its label.
                            var levelText = string.Format("{1} {0}", Mathf.Min(_BU.Level + 1), Localization.Instance.GetText("Level", 0));
                            Owner.Page.Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{2}     {1} : {0}\n", TextManager.GetText(p), TextManager.GetText("Price"), levelText) 
                                + Localization.Instance.GetText(_Data.UpgradeDesc)
                                );
                        }
                    }
                    else {
                        // Without enough funds the purchase page opens instead of the dialog.
                        Owner.Page.Menu.ShowPage(SharedPages.Instance.BuyPage);
                    }
                }
            }
        }
        else {
            int p = (int)_Data.SafePrice;
            // A price of zero or less ignores the button.
            if (p > 0) {
                if (Database.CanBuy(p)) {
                    if (((TextManager)Localization.Instance).Persian) {
                        Owner.Page.Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}\n", TextManager.GetText(p), TextManager.GetText("Price"), Title.text) 
                            + Localization.Instance.GetText(_Data.KeyDesc)
                            );
                    }
                    else {
                        Owner.Page.Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}\n", TextManager.GetText(p), TextManager.GetText("Price"), Title.text) 
                            + Localization.Instance.GetText(_Data.KeyDesc)
                            );
                    }
                }
                else {
                    Owner.Page.Menu.ShowPage(SharedPages.Instance.BuyPage);
                }
            }
        }
    }

    void ConfirmBuy() {
        // The conditions are rechecked because the dialog may stay open while funds or the saved
        // state change.
        if (Database.IsBougth(_Data)) {
            if (_BU.Level < _Data.Prices.Length) {
                int p = (int)_Data.SafePrices[_BU.Level];
                if (p > 0 && Database.CanBuy(p)) {
                    Database.Buy(p);
                    // The level rises by one per purchase and is stored at once through
                    // UpdateBooster.
                    _BU.Level++;
                    Database.UpdateBooster(_BU.ItemId, _BU.Level);
                    UpdateInfo();
                    if (GoogleAnalytics.Analytics != null) {
                        GoogleAnalytics.Analytics.LogItem("Upgrade Booster", _Data.name, "Booster", "Equipments", p, 0L, TextManager.CurrencyCode);
                    }
                }
            }
        }
        else {
            int p = (int)_Data.SafePrice;
            if (p > 0 && Database.CanBuy(p)) {
                Database.Buy(_Data);
                // A newly bought booster is equipped at once.
                Equip();
                UpdateInfo();
                if (GoogleAnalytics.Analytics != null) {
                    GoogleAnalytics.Analytics.LogItem("Buy Booster", _Data.name, "Booster", "Equipments", p, 0L, TextManager.CurrencyCode);
                }

            }
        }
    }

    public void Select() {
        Owner.Page.ShowInfo(Localization.Instance.GetText(_Data.KeyDesc));
    }
}
