/*
 * Shows equipment tabs one at a time and offers a next button for arena stages or a start button
 * for other stages, hiding both when no stage is selected. Every tab is saved before the page
 * hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectEquipmentPage : MenuPage 
{
    public UpgradeTab[] Tabs;

    public Text ItemDesc;

    public GameObject StartGameButton;
    public GameObject NextButton;

    /// <summary>
    /// -1 means no tab has been shown yet, so the first Show opens tab 0 and later shows keep the
    /// player's tab.
    /// </summary>
    private int _SelectedTab = -1;

    public override void Show()
    {
        base.Show();

        StartGameButton.SetActive(false);
        NextButton.SetActive(false);

        var stage = Database.GetSelectedItem(ItemType.Stage) as StageData;
        if (stage != null)
        {
            if (stage.CombatType == CombatType.Arena)
            {
                NextButton.SetActive(true);
            }
            else
            {
                StartGameButton.SetActive(true);
            }
        }

        if (_SelectedTab == -1)
        {
            ShowTab(0);
        }
    }

    public override void Hide()
    {
        Save();
        base.Hide();
    }

    public void Save()
    {
        foreach (var item in Tabs)
        {
            item.Save();
        }
    }

    /// <summary>
    /// Choosing the tab that is already open does nothing; otherwise only the chosen tab is shown
    /// and the description is cleared.
    /// </summary>
    public void ShowTab(int index)
    {
        if (_SelectedTab == index)
            return;

        _SelectedTab = index;
        for (int i = 0; i < Tabs.Length; i++)
        {
            if (i == index)
            {
                Tabs[i].Show();
            }
            else
            {
                Tabs[i].Hide();
            }
        }

        ShowInfo(string.Empty);
    }

    public void ShowInfo(string text)
    {
        ItemDesc.text = text;
    }
}
