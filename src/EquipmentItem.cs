/*
 * Equipment card that shows an item's price and image, with toggles for an equipped mark and a
 * selection border. The owning page sets Data, which redraws the price and image, and drives
 * IsEquipped and IsSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentItem : MonoBehaviour
{
    public GameObject SelectedBorder;
    public GameObject EquippedMark;
    public Text PriceText;
    public Image Image;

    private ItemData _Data;
    private bool _IsEquipped;
    private bool _IsSelected;

    public SelectEquipmentPage Owner { get; set; }

    public ItemData Data
    {
        get
        {
            return _Data;
        }
        internal set
        {
            _Data = value;
            // Data must be non-null; setting it immediately reads the item's price and image.
            PriceText.text = TextManager.GetText(_Data.SafePrice);
            Image.sprite = _Data.Image;
        }
    }

    public bool IsEquipped
    {
        get
        {
            return _IsEquipped;
        }
        set
        {
            _IsEquipped = value;
            EquippedMark.SetActive(_IsEquipped);
        }
    }

    public bool IsSelected
    {
        get
        {
            return _IsSelected;
        }
        set
        {
            _IsSelected = value;
            // SelectedBorder may be left unassigned; EquippedMark is used without a check.
            if (SelectedBorder != null)
            {
                SelectedBorder.SetActive(_IsSelected);
            }
        }
    }

    public void Select()
    {
    }
}
