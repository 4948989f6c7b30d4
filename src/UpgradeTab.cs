/*
 * Base for the tabs of SelectEquipmentPage. Showing a tab disables its own button so the open tab
 * cannot be chosen again, and hiding it enables the button again; subclasses supply Save.
 * GetBuyString builds a price label, with Persian digits in Persian mode and the same field order
 * in both languages.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework.Text;

public abstract class UpgradeTab : MonoBehaviour 
{
    public SelectEquipmentPage Page;
    public Button Button;

    public abstract void Save();

    public virtual void Show()
    {
        Button.interactable = false;
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        Button.interactable = true;
        gameObject.SetActive(false);
    }

    protected string GetBuyString(int price)
    {
        if (TextManager.MyInstance.Persian)
        {
            return string.Format("{0} : {1}", TextManager.GetText(price), TextManager.GetText("Price"));
        }
        else
        {
            return string.Format("{0} : {1}", price, TextManager.GetText("Price"));
        }
    }
}
