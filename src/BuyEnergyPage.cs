/*
 * Lets the player raise one character's stored energy with a slider, priced per whole point above
 * the energy already saved. BuyFor records the character, shows the page and sets the slider so
 * its lower stop is the saved energy. Every slider change runs UpdateInfo, which pushes the handle
 * back up to that stop and recomputes the price. Buy checks funds and opens a confirmation dialog.
 * Only ConfirmBuy spends the credits, writes the slider's value as the new energy and saves the
 * game.
 */
using Skill.Framework.ModernUI;
using UnityEngine;
using UnityEngine.UI;

public class BuyEnergyPage : MenuPage
{
    public Button BuyButton;
    public Text Price;
    public Text Energy;
    public Slider Slider;

    public Image DisableFill;
    public Image CharacterImage;

    private CharacterData _CurrentCharacter;
    /// <summary>
    /// _MinValue is the saved energy and _MaxValue the character's cap; both are set only in
    /// BuyFor.
    /// </summary>
    private float _MinValue;
    private float _MaxValue;
    private int _Price;
    /// <summary>
    /// Set while UpdateInfo writes the slider itself, so the change event that write fires does not
    /// re-enter UpdateInfo.
    /// </summary>
    private bool _IgnoreChange;

    protected override void Start()
    {
        base.Start();
        Slider.onValueChanged.AddListener(SliderValueChanged);
    }

    public override void Show()
    {
        base.Show();
        if (GoogleAnalytics.Analytics != null)
        {
            GoogleAnalytics.Analytics.LogScreen("Buy Energy");
        }
    }
    public void BuyFor(CharacterData ch)
    {
        _CurrentCharacter = ch;
        Menu.ShowPage(this);
        _MinValue = Database.GetCharacter(_CurrentCharacter.Id).Energy;
        _MaxValue = _CurrentCharacter.MaxEnergy;
        // The slider range starts at 0 so the bar spans the whole cap, while UpdateInfo keeps the
        // handle from going below the saved energy.
        Slider.minValue = 0;
        Slider.value = _MinValue;
        Slider.maxValue = _MaxValue;
        // Shades the part of the bar already owned, e.g. 30 saved of a 100 cap fills 0.3.
        DisableFill.fillAmount = _MinValue / _MaxValue;
        if (CharacterImage != null)
        {
            CharacterImage.sprite = _CurrentCharacter.Image;
        }
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        if (_IgnoreChange)
        {
            return;
        }
        if (Slider.value < _MinValue)
        {
            _IgnoreChange = true;
            Slider.value = _MinValue;
            _IgnoreChange = false;
        }
        // Each whole point bought costs 300: with 30 saved and the slider at 34.7, the price is
        // (34-30)*300 = 1200; Max keeps it from going below 0.
        _Price = Mathf.Max(0, (int)Slider.value - (int)_MinValue) * 300;
        Price.text = _Price.ToString();
        BuyButton.interactable = _Price > 0;
        // The energy text shows the saved energy, not the slider value.
        Energy.text = EnergyBar.GetText((int)_MinValue, (int)_MaxValue);
    }

    private void SliderValueChanged(float value)
    {
        UpdateInfo();
    }

    public void Buy()
    {
        // _Price is whatever the last UpdateInfo computed, so nothing happens before BuyFor or
        // when no points are chosen.
        if (_CurrentCharacter != null && _Price > 0)
        {
            if (Database.CanBuy(_Price))
            {
                if (((TextManager)Skill.Framework.Localization.Instance).Persian)
                    Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}", TextManager.GetText(_Price), TextManager.GetText("Price"), TextManager.GetText("Energy")));
                else
                    Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), string.Format("{0} : {1}    {2}", _Price, TextManager.GetText("Energy"), TextManager.GetText("Price")));
            }
            else
            {
                // Not enough credits, so the shared purchase page opens instead of the dialog.
                Menu.ShowPage(SharedPages.Instance.BuyPage);
            }
        }
    }

    private void ConfirmBuy()
    {
        // Credits are checked again when the dialog is accepted, since only this step spends them.
        if (_Price > 0 && Database.CanBuy(_Price))
        {
            Database.Buy(_Price);
            var character = Database.GetCharacter(_CurrentCharacter.Id);
            // The stored energy becomes the truncated slider value, e.g. 34.7 stores 34.
            character.Energy = (int)Slider.value;
            Database.SetCharacter(character);
            Database.SaveGame();
            Back();
        }
    }
}
