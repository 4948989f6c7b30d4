/*
 * Represents one stage in the selection list. Setting Data fills its labels and locked cover,
 * IsSelected shows the border, and Select reports the item to its owning StageSelectPage and plays
 * the stage-select sound.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StageItem : MonoBehaviour
{
    public Text Name;
    public Text Xp;
    public GameObject SelectedBorder;
    public GameObject InfoObject;
    public GameObject DisableCover;

    public bool IsUnlocked { get; private set; }

    #region Implementation

    private StageData _Data;
    private bool _IsSelected;

    public StageSelectPage Page { get; set; }

    public StageData Data
    {
        get { return _Data; }
        // Arena stages show a localized name and leave Xp unchanged; other stages show their
        // number and XP. Setting null keeps the old labels and cover.
        set
        {
            _Data = value;
            if (_Data != null)
            {
                if (_Data.CombatType == CombatType.Arena)
                {
                    Name.text = Skill.Framework.Localization.Instance.GetText("Arena", 0);
                }
                else
                {
                    Name.text = _Data.Number.ToString();
                    Xp.text = _Data.Xp.ToString();
                }
                InfoObject.SetActive(false);
                Refresh();
            }
        }
    }

    public bool IsSelected
    {
        get { return _IsSelected; }
        set
        {
            _IsSelected = value;
            SelectedBorder.SetActive(_IsSelected);
        }
    }

    /// <summary>
    /// Unlock state is read from the database on each call, so calling Refresh after progress
    /// changes updates the cover.
    /// </summary>
    public void Refresh()
    {
        if (_Data != null)
        {
            IsUnlocked = Database.IsUnlocked(_Data);
            DisableCover.SetActive(!IsUnlocked);
        }
    }

    public void Select()
    {
        // Page must be assigned before Select is called.
        Page.Select(this);
        ButtonSoundManager.Play(ButtonSoundIndex.StageSelect);
    }

    #endregion
}
