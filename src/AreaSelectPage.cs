/*
 * Drives the area selection menu: a grid of area buttons plus a detail panel for the current area,
 * with browsing, buying and unlocking. Show builds the buttons once, reloads the current area from
 * the Database's stored selection and refreshes the panel through UpdateInfo. Every browse, select
 * and purchase path ends in that same refresh. _CurrentArea is shared by all of these methods and
 * is written back to the Database only in Hide, and only when that area is unlocked. Buying takes
 * two steps: Buy opens a confirmation dialog, and its callback ConfirmBuy rechecks the conditions
 * before spending.
 */
using System.Collections.Generic;
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class AreaSelectPage : MenuPage {

    public Button NextButton;
    public GameObject BuyObject;
    public Image LevelImage;
    public Text LevelName;
    public Text Price;
    public Text Description;
    public GameObject BuyInfo;
    public GameObject BuyInfo2;
    public Text Xp;
    public Transform[] Slots;
    public GameObject SelectPrefab;

    /// <summary>
    /// Area shown in the panel. It may be locked, and it can differ from the stored selection until
    /// Hide saves it.
    /// </summary>
    private AreaData _CurrentArea;
    private List<AreaSelectButton> _Items;

    public override void Show() {
        base.Show();
        // Buttons are created only on the first Show; later shows reuse them and only refresh
        // their state in UpdateInfo.
        if (_Items == null) {
            _Items = new List<AreaSelectButton>();
            int slot = 0;
            foreach (var item in Database.GetItems(ItemType.Area)) {
                var area = (AreaData)item;
                var g = Instantiate(SelectPrefab);
                var button = g.GetComponent<AreaSelectButton>();
                button.Page = this;
                button.IsSelected = false;
                button.SetId(area, area.CompletedStages, area.Stages.Length - 1);
                // Each area takes the next slot in order, so Slots needs at least as many entries
                // as there are areas.
                button.transform.SetParent(Slots[slot++], false);
                var trans = button.GetComponent<RectTransform>();
                // Anchors from 0 to 1 with zero offsets stretch the button to fill its slot
                // exactly.
                trans.anchorMin = Vector2.zero;
                trans.anchorMax = Vector2.one;
                trans.offsetMin = Vector2.zero;
                trans.offsetMax = Vector2.zero;
                _Items.Add(button);
            }
        }

        // Reset every time the page opens, so an area the player browsed to last time but never
        // unlocked is forgotten.
        _CurrentArea = Database.GetSelectedItem(ItemType.Area) as AreaData;

        UpdateInfo();
        ((MainMenuManager)Menu).HighMusic();
        if (Database.IsAdsEnable) {
            Skill.Ads.PlatformManager.EnableBannerAds();
        }
    }

    public override void Hide() {
        base.Hide();
        // Only unlocked areas become the stored selection; leaving the page on a locked area keeps
        // the previous selection.
        if (_CurrentArea != null) {
            if (Database.IsUnlocked(_CurrentArea)) {
                Database.SetSelectedItem(_CurrentArea);
            }
        }
    }

    private void UpdateInfo() {
        if (_CurrentArea != null) {
            LevelImage.sprite = _CurrentArea.Image;
            LevelName.text = Localization.Instance.GetText(_CurrentArea.KeyName);
            Description.text = Localization.Instance.GetText(_CurrentArea.KeyDesc);
            Xp.text = TextManager.GetText(_CurrentArea.UnlockXpLevel);
            var p = _CurrentArea.SafePrice;
            // The int form of the price is used both for the price text and for the CanBuy check.
            var priceText = (int)p;

            if (Database.IsUnlocked(_CurrentArea)) {
                BuyObject.SetActive(false);
                BuyInfo.gameObject.SetActive(false);
                BuyInfo2.gameObject.SetActive(false);
                NextButton.interactable = true;
            }
            else {
                BuyObject.SetActive(true);
                BuyInfo.gameObject.SetActive(true);
                BuyInfo2.gameObject.SetActive(true);
                Price.text = TextManager.GetFormatedPrice(priceText);
                // A red price marks a locked area the player can't afford yet.
                Price.color = Database.CanBuy(priceText) ? Color.white : Color.red;
                NextButton.interactable = false;
            }

            // Areas past MaxLevelId override the branches above: the buy panel is hidden and Next
            // stays disabled even when the area is unlocked.
            if (_CurrentArea.Id > Database.MaxLevelId) {
                BuyObject.SetActive(false);
                BuyInfo.gameObject.SetActive(false);
                BuyInfo2.gameObject.SetActive(false);
                NextButton.interactable = false;
            }

            // Highlights only the button whose Id matches the current area, and refreshes the lock
            // overlay on every button.
            if (_Items != null) {
                foreach (var item in _Items) {
                    item.IsSelected = _CurrentArea.Id == item.Id;
                    item.IsLock = !Database.IsUnlocked(item.Area);
                }
            }
        }
        else {
            LevelImage.sprite = null;
            LevelName.text = string.Empty;
            // Relies on _Items having already been built by Show.
            foreach (var item in _Items) {
                item.IsSelected = false;
            }
        }
    }

    public void Previous() {
        if (_CurrentArea != null) {
            // What happens at either end of the list depends on Database.GetPrevious; a null or
            // non-area result leaves the panel in its cleared state.
            _CurrentArea = Database.GetPrevious(_CurrentArea) as AreaData;
        }
        UpdateInfo();
    }

    public void Next() {
        if (_CurrentArea != null) {
            _CurrentArea = Database.GetNext(_CurrentArea) as AreaData;
        }
        UpdateInfo();
    }

    /// <summary>
    /// An unknown id leaves the current area unchanged, but the panel is still refreshed.
    /// </summary>
    public void Select(int id) {
        var item = Database.GetItem(id, ItemType.Area) as AreaData;
        if (item != null) {
            _CurrentArea = item;
        }
        UpdateInfo();
    }

    public void Buy() {
        if (_CurrentArea != null) {
            var p = (int)_CurrentArea.SafePrice;
            // Free or already bought areas ignore the button.
            if (p > 0 && !Database.IsBougth(_CurrentArea)) {
                if (Database.CanBuy((int)_CurrentArea.SafePrice)) {
                    // Persian and other languages order the message parts differently, and Persian
                    // also passes the amount through TextManager.GetText.
                    if (((TextManager)Localization.Instance).Persian) {
                        var m = string.Format("{0} : {1}    {2}", TextManager.GetText(p), TextManager.GetText("Price"), TextManager.GetText(_CurrentArea.KeyName));
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), m);
                    }
                    else {
                        var m = string.Format("{0} : {1}    {2}", p, Localization.Instance.GetText(_CurrentArea.KeyName), TextManager.GetText("Price"));
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), m);
                    }
                }
                else {
                    // Without enough funds the player is sent to the shared purchase page instead
                    // of the dialog.
                    Menu.ShowPage(SharedPages.Instance.BuyPage);
                }
            }
        }
    }

    void ConfirmBuy() {
        // Rechecked because state can change while the dialog is open, for example when funds are
        // spent elsewhere.
        var p = (int)_CurrentArea.SafePrice;
        if (p > 0 && !Database.IsBougth(_CurrentArea) && Database.CanBuy((int)_CurrentArea.SafePrice)) {
            Database.Buy(_CurrentArea);
            if (GoogleAnalytics.Analytics != null) {
                // Logs Price, not SafePrice, as the amount.
                GoogleAnalytics.Analytics.LogItem("Buy Location", "Location", _CurrentArea.name, "Area", _CurrentArea.Price
                    , 0L, TextManager.CurrencyCode);
            }
        }
        // Refreshing updates Next and the lock overlays after an unlock.
        UpdateInfo();
    }

    protected override void Update() {
        // Only the topmost page reacts, so a dialog over this page blocks left and right browsing.
        if (Menu.TopPage == this) {
            var dir = GameInput.GetDirection(true);
            if(dir==GameInput.InputDirection.Left)
            {
                Previous();
                GameInput.UseDirection();
            }
            else if (dir == GameInput.InputDirection.Right) {
                Next();
                GameInput.UseDirection();
            }
        }
        base.Update();
    }
}
