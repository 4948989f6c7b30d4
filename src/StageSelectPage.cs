/*
 * Lets the player pick a stage in the selected area and raises rate, invite and scoreboard
 * prompts. Show rebuilds the stage items only when the selected area has changed. If nothing is
 * selected, it preselects the next stage, or the stored stage when that stage belongs to this
 * area, and it may arm one of two half-second prompt timers. Update fires those timers, plus a 0.2
 * second timer that scrolls the list to the selection. Select sets item highlights, the Next
 * button and the info text together, and Hide stores the selection in the Database only when that
 * stage is unlocked.
 */
using Skill.Framework;
using Skill.Ads;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StageSelectPage : MenuPage
{
    /// <summary>
    /// PlayerPrefs key through which LastSuggestId keeps the id of the last stage that armed the
    /// scoreboard prompt, so the prompt does not repeat after a restart.
    /// </summary>
    private const string LASTSUGGID = "LASTSUGGID";

    public Text Info;
    public Button NextButton;
    public Transform Content;
    public GameObject ItemPrefab;
    public CommentDialog CommentDialog;
    public InviteDialog InviteDialog;
    public Dialog SeeScoreboardDialog;
    public GameScoreboardPage ScoreboardPage;
    public Image AreaImage;

    private AreaData _CurrentArea;
    private List<StageItem> _Items;
    private StageItem _SelectedItem;
    private ScrollRect _ScrollRect;
    private TimeWatch _ShowTW;

    private TimeWatch _ShowCommentTW;
    private TimeWatch _ShowScoreTW;

    /// <summary>
    /// Set once per page instance, so the stage-id test for the comment prompt runs on the first
    /// Show that preselects a stage and never again for this object.
    /// </summary>
    private bool _AskComment;

    //--------------------------------------------------------------------------------

    protected override void GetReferences()
    {
        base.GetReferences();

        _ScrollRect = GetComponentInChildren<ScrollRect>();
    }

    public override void Show()
    {
        base.Show();

        var area = Database.GetSelectedItem(ItemType.Area) as AreaData;
        // Compares references, so the item list is rebuilt only when a different area object is
        // selected; returning from another page keeps the existing items and selection.
        if (_CurrentArea != area)
        {
            _CurrentArea = area;
            RecreateItems();
        }

        AreaImage.sprite = _CurrentArea.Image;

        if (_SelectedItem == null)
        {
            if (_CurrentArea != null)
            {
                var stage = Database.GetNextStage(_CurrentArea.Id);

                // Falls back to the stored selected stage when GetNextStage returns nothing, but
                // drops it if it belongs to another area, because GetItem would find no item for
                // it.
                if(stage == null)
                {
                    var current = Database.GetSelectedItem(ItemType.Stage);
                    if(current != null)
                    {
                        stage = (StageData)current;
                        if(stage.Area != _CurrentArea)
                        {
                            stage = null;
                        }
                    }
                }

                if (stage != null)
                {
                    var item = GetItem(stage);

                    Select(item);

                    if(!_AskComment)
                    {
                        _AskComment = true;

                        // The comment prompt is armed only for ids whose last two digits are a
                        // multiple of 6. For example, 11006 gives 6 % 6 = 0 and 11000 gives 0,
                        // while 11007 gives 7 % 6 = 1.
                        if(stage.Id % 100 % 6 == 0)
                        {
                            _ShowCommentTW.Begin(0.5f);
                        }
                    }
                    
                    // Skipped when the comment prompt was just armed, so the two prompts never
                    // start from the same Show. Stage 11010 in Persian mode arms it once;
                    // LastSuggestId then blocks 11010 until another multiple-of-ten stage has been
                    // prompted.
                    if (!_ShowCommentTW.IsEnabled && TextManager.MyInstance.Persian && _SelectedItem != null && stage.Id % 10 == 0 && LastSuggestId != stage.Id)
                    {
                        _ShowScoreTW.Begin(0.5f);
                        LastSuggestId = stage.Id;
                    }
                }
            }
        }

        // Scrolling to the selection is put off by 0.2 seconds and carried out in Update.
        _ShowTW.Begin(0.2f);

        if (Database.IsAdsEnable)
        {
            PlatformManager.EnableBannerAds();
        }
    }

    /// <summary>
    /// Treats every eight items as one row and steps the scroll position by thirds. Index 17 gives
    /// row 2, because the integer division happens before the float conversion, and a position of 1
    /// - 2/3 ≈ 0.33. Index 3 gives row 0 and position 1, the top. An item not in the list leaves
    /// the scroll as it is.
    /// </summary>
    private void Show(StageItem item)
    {
        int index = _Items.IndexOf(item);

        if (index >= 0)
        {
            float row = index / 8;

            _ScrollRect.verticalNormalizedPosition = 1 - row / 3;
        }
    }


    /// <summary>
    /// Linear search on each item's Data. It returns null when no item holds the stage, and Select
    /// then treats that as no selection.
    /// </summary>
    private StageItem GetItem(StageData stage)
    {
        foreach(var item in _Items)
        {
            if(item.Data == stage)
            {
                return item;
            }
        }

        return null;
    }

    public override void Hide()
    {
        base.Hide();

        // Locked stages can be highlighted but are never written back as the selected stage.
        if (_SelectedItem != null && Database.IsUnlocked(_SelectedItem.Data))
        {
            Database.SetSelectedItem(_SelectedItem.Data);
        }
    }

    //--------------------------------------------------------------------------------

    /// <summary>
    /// Destroys all old items and creates new items.
    /// </summary>
    private void RecreateItems()
    {
        if (_CurrentArea != null)
        {
            // Old item objects are destroyed and the list is reused, so _Items matches the
            // children created from _CurrentArea.Stages, in the same order.
            Content.DestroyChildren();

            if (_Items == null)
            {
                _Items = new List<StageItem>();
            }
            else
            {
                _Items.Clear();
            }

            foreach (var data in _CurrentArea.Stages)
            {
                var obj = Instantiate(ItemPrefab);

                var item = obj.GetComponent<StageItem>();
                item.Data = data;
                item.Page = this;

                item.transform.SetParent(Content, false);

                _Items.Add(item);
            }
        }

        // Clears any selection left from the previous area; this also runs when _CurrentArea is
        // null.
        Select(null);
    }

    public void Select(StageItem stageItem)
    {
        // Every item is unhighlighted first, so at most one item shows as selected.
        foreach(var item in _Items)
        {
            item.IsSelected = false;
        }

        _SelectedItem = stageItem;

        if(_SelectedItem != null)
        {
            _SelectedItem.IsSelected = true;

            // The Next button is enabled only for unlocked stages. UpdateInfo reads this state, so
            // it must be set before UpdateInfo runs.
            NextButton.interactable = _SelectedItem.IsUnlocked;
        }
        else
        {
            NextButton.interactable = false;
        }

        UpdateInfo();
    }

    private void UpdateInfo()
    {
        if (_SelectedItem != null)
        {
            // The button state stands for "unlocked" here, so a locked stage shows "???" instead
            // of its description.
            if (NextButton.interactable)
            {
                Info.text = _SelectedItem.Data.GetDescription();

				// Persian text puts the energy value before the label, as in "120  : label", while
				// other languages give "label :    120".
				if (Localization.Instance.SelectedLanguage.Name == "Persian")
				{
					Info.text += "\n";
					Info.text += string.Format("{1}  : {0}", Localization.Instance.GetText("RequiredStageEnergy"), _SelectedItem.Data.RequiredEnergy);
				}
				else
				{
					Info.text += "\n";
					Info.text += string.Format("{0} :    {1}", Localization.Instance.GetText("RequiredStageEnergy"), _SelectedItem.Data.RequiredEnergy);
				}
            }
            else
            {
                Info.text = "???";
            }
        }
        else
        {
            Info.text = string.Empty;
        }
    }

    protected override void  Update()
    {
        if (_ShowTW.IsEnabledAndOver)
        {
            _ShowTW.End();

            if (_SelectedItem != null)
            {
                Show(_SelectedItem);
            }
        }

        // The comment timer is checked first and the score timer only in the else branch, so at
        // most one dialog opens per frame. When the player has not yet commented and
        // GlobalSettings.IsWin holds, the rating dialog opens; otherwise the invite dialog opens.
        if(_ShowCommentTW.IsEnabledAndOver)
        {
            _ShowCommentTW.End();

            if (!Database.IsCommented && GlobalSettings.IsWin)
            {
                CommentDialog.Exit = false;
                CommentDialog.Show(null, string.Empty, Localization.Instance.GetText("RateUsRq", 2));
            }
            else
            {
                InviteDialog.Exit = false;
                InviteDialog.Show(null, string.Empty, string.Empty);
            }
        }
        else if(_ShowScoreTW.IsEnabledAndOver)
        {
            _ShowScoreTW.End();

            // Reuses the dialog's own title and description texts; confirming runs ShowScoreboard.
            SeeScoreboardDialog.Show(ShowScoreboard, SeeScoreboardDialog.Title.text, SeeScoreboardDialog.Description.text);
        }

        base.Update();
    }

    /// <summary>
    /// Persian players get the in-game scoreboard page; everyone else gets the Database's
    /// leaderboard UI.
    /// </summary>
    public void ShowScoreboard()
    {
		if (Localization.Instance.SelectedLanguage.Name == "Persian")
		{
			Menu.ShowPage(ScoreboardPage);
		}
		else
		{
			Database.Instance.ShowLeaderboardUI();
		}
    }

    private static int LastSuggestId
    {
        get
        {
            if (PlayerPrefs.HasKey(LASTSUGGID))
            {
                return PlayerPrefs.GetInt(LASTSUGGID);
            }
            else
            {
                // -1 is returned when no id has been stored yet.
                return -1;
            }
        }

        set
        {
            PlayerPrefs.SetInt(LASTSUGGID, value);
            // Saved at once, so the id persists even if the game closes before PlayerPrefs would
            // otherwise write.
            PlayerPrefs.Save();
        }
    }
}
