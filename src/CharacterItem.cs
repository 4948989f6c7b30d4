/*
 * One card in the character list: shows a character's picture, name, price, energy and health, and
 * tells its page when tapped. Setting Data redraws the card through UpdateInfo, which the page
 * also calls to refresh it; IsSelected swaps the border color.
 */
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class CharacterItem : MonoBehaviour
{
    public Image Border;
    public Image Image;
    public Text Name;
    public Text Price;
    public GameObject PriceObject;
    public EnergyBar Health;
    public EnergyBar Energy;

    private bool _IsSelected;
    private CharacterData _Data;

    public Color NormalColor = Color.black;
    public Color SelectedColor = Color.yellow;


    public bool IsSelected
    {
        get { return _IsSelected; }
        set
        {
            _IsSelected = value;
            Border.color = _IsSelected ? SelectedColor : NormalColor;
        }
    }

    public ChangeCharacterPage Page { get; set; }
    public CharacterData Data
    {
        get { return _Data; }
        set
        {
            _Data = value;
            UpdateInfo();
        }
    }

    public void UpdateInfo()
    {
        if (_Data != null)
        {
            Image.sprite = _Data.Image;
            Name.text = Localization.Instance.GetText(_Data.KeyName, 2);
            Price.text = TextManager.GetText(_Data.SafePrice.Value);
            // The price tag shows only for a priced character that has not been bought.
            PriceObject.SetActive(_Data.SafePrice > 0 && !Database.IsBougth(_Data));
            // Energy is read from the saved character record, while the cap comes from _Data.
            Energy.SetValue(Database.GetCharacter(_Data.Id).Energy, _Data.MaxEnergy);

            float health;
            float healthMax;
            // Health and its maximum come from the game controller for this character.
            GameController.Instance.GetHealth(_Data, out health, out healthMax);
            Health.SetValue(health, healthMax);
        }
    }

    public void Select()
    {
        // Page must have been set by the page that created the card.
        Page.Select(this);
    }
}
