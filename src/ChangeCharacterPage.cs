/*
 * Lists every character as a selectable card and turns one shared button into buy, buy-energy or
 * change, depending on the selected card. On the first Show it creates a card per character from
 * ItemPrefab under Content and selects the one the database marks as chosen. Later Shows refresh
 * each card and reapply the current selection. Select sets three mode flags, and Buy tests them in
 * the order buy, energy, change, so the first one that is set wins.
 */
using Skill.Framework.ModernUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeCharacterPage : MenuPage
{
    public GameObject ItemPrefab;
    public BuyEnergyPage EnergyPage;
    public Button BuyButton;
    public Text BuyText;
    public Transform Content;

   
    /// <summary>
    /// Built on the first Show and kept for the page's lifetime.
    /// </summary>
    private List<CharacterItem> _Characters;
    private CharacterItem _SelectedCharacter;
    /// <summary>
    /// Mode flags written by Select; _BuyEnergy and _Change are only rewritten when the character
    /// is owned, which is why Buy tests _BuyCharacter first.
    /// </summary>
    private bool _BuyCharacter;
    private bool _BuyEnergy;
    private bool _Change;

    public override void Show()
    {
        base.Show();
        // First Show: build the cards. If no card's data matches the selected character, nothing
        // is selected on this pass.
        if (_Characters == null)
        {
            _Characters = new List<CharacterItem>();
            var chars = Database.GetItems(ItemType.Character);
            foreach (CharacterData ch in chars)
            {
                GameObject obj = GameObject.Instantiate(ItemPrefab);
                CharacterItem item = obj.GetComponent<CharacterItem>();
                item.Page = this;
                item.Data = ch;

                obj.transform.SetParent(Content, false);
                _Characters.Add(item);
            }
            var selectedCh = Database.GetSelectedItem(ItemType.Character);
            foreach (var item in _Characters)
            {
                // Matches by reference against the database's selected item.
                if (item.Data == selectedCh)
                {
                    Select(item);
                    break;
                }
            }
        }
        else
        {
            foreach (var item in _Characters)
            {
                item.UpdateInfo();
            }
            // Cards are refreshed before the mode is recomputed, so energy bought on the energy
            // page shows before the button label changes.
            Select(_SelectedCharacter);
        }
    }

    internal void Select(CharacterItem selectedItem)
    {
        // Clears every card's border before marking the chosen one, so no more than one card shows
        // as selected.
        foreach (var item in _Characters)
        {
            item.IsSelected = false;
        }
        _SelectedCharacter = selectedItem;
        _SelectedCharacter.IsSelected = true;


        // The energy need comes from the selected stage. Change is offered only when the
        // character's stored energy meets it, e.g. 40 stored against 50 required gives Buy Energy.
        var sData = Database.GetSelectedItem(ItemType.Stage) as StageData;
        var character = Database.GetCharacter(_SelectedCharacter.Data.Id);
        // A price of 0 counts as already owned.
        if (_SelectedCharacter.Data.SafePrice == 0 || Database.IsBougth(_SelectedCharacter.Data))
        {
            _BuyCharacter = false;
            BuyButton.interactable = true;
            if (character.Energy >= sData.RequiredEnergy)
            {
                _BuyEnergy = false;
                _Change = true;
                BuyText.text = TextManager.GetText("Change");
            }
            else
            {
                _BuyEnergy = true;
                _Change = false;
                BuyText.text = TextManager.GetText("BuyEnergy");
            }
        }
        else
        {
            _BuyCharacter = true;
            // The buy button is clickable only when credits cover the price.
            BuyButton.interactable = Database.CanBuy(_SelectedCharacter.Data.SafePrice);
            BuyText.text = TextManager.GetText("Buy");
        }
    }
    public void Buy()
    {
        if (_BuyCharacter)
        {
            int price = _SelectedCharacter.Data.SafePrice;
            if (price > 0 && !Database.IsBougth(_SelectedCharacter.Data))
            {
                if (Database.CanBuy(price))
                {
                    // The Persian layout localizes the price digits and puts the price before its
                    // label; the other layout shows the raw number and form 2 of the character's
                    // name.
                    if (((TextManager)Skill.Framework.Localization.Instance).Persian)
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}", TextManager.GetText(price), TextManager.GetText("Price"), TextManager.GetText(_SelectedCharacter.Data.KeyName)));
                    else
                        Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{1}    {2} : {0}", price, Skill.Framework.Localization.Instance.GetText(_SelectedCharacter.Data.KeyName, 2), TextManager.GetText("Price")));
                }
            }
            else
            {
                Menu.ShowPage(SharedPages.Instance.BuyPage);
            }
        }
        else if (_BuyEnergy)
        {
            // Hands the character to the energy page, which shows itself.
            EnergyPage.BuyFor(_SelectedCharacter.Data);
        }
        else if (_Change)
        {
            // Applies the new character, then steps back two pages.
            GameController.Instance.ChangeCharacter(_SelectedCharacter.Data);
            Back();
            Back();
            if (RewardFirstItems.Instance != null)
                RewardFirstItems.Instance.ShowFirstChangeChar();

        }
    }

    private void ConfirmBuy()
    {
        int price = _SelectedCharacter.Data.SafePrice;
        if (price > 0 && !Database.IsBougth(_SelectedCharacter.Data) && Database.CanBuy(price))
        {
            Database.Buy(_SelectedCharacter.Data);
            Database.SaveGame();
        }
        // Reselects in every case, so the button mode reflects the purchase, or the unchanged
        // state if the purchase did not go through.
        Select(_SelectedCharacter);
    }
}
