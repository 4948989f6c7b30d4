/*
 * Drives a loading screen built on the Loading base class. It loads LevelLoadManager.NextLevel and
 * shows a random picture of the selected area plus a tip. Progress is mirrored into a fill image,
 * and the loading text is hidden once progress reaches 1.
 */
using Skill;
using Skill.Framework;
using UnityEngine;
using UnityEngine.UI;

public class LoadingMenu : Loading
{
    public Image Fill;
    public Text LoadingText;
    public Image AreaImage;
    public Text TipsText;

    protected override string NextLevel
    {
        get
        {
            return LevelLoadManager.NextLevel;
        }
    }

    public int TipsIndex = 3;
    public int TipsCount = 10;
    public string TipsKey = "Tip";

    protected override void Awake()
    {
        base.Awake();
        LoadingText.enabled = true;
    }

    Sprite GetRandomAreaImage()
    {
        AreaData area = (AreaData)Database.GetSelectedItem(ItemType.Area);
        // The last character of ImagePath is dropped and a number from 1 to ImageCount is
        // appended. Random.Range excludes its int maximum, so index runs from 0 to ImageCount-1.
        string path = area.ImagePath.Substring(0, area.ImagePath.Length - 1);
        int index = UnityEngine.Random.Range(0, area.ImageCount);

        return Resources.Load<Sprite>(path + (index + 1).ToString());
    }

    protected override void Start()
    {
        base.Start();

        AreaImage.sprite = GetRandomAreaImage();
        // Persian shows the tip alone; other languages prefix it with the localized "Tip" label.
        if (TextManager.MyInstance.Persian)
        {
            TipsText.text = GetRandomTip();
        }
        else
        {

            TipsText.text = TextManager.GetText("Tip") + ": " + GetRandomTip();
        }

        UpdateProgress();

        if (Database.IsAdsEnable)
        {
            Skill.Ads.PlatformManager.EnableBannerAds();
        }
    }

    string GetRandomTip()
    {
        var tip = string.Empty;
        ItemData itemData = Database.GetSelectedItem(ItemType.Stage);
        // A tip keyed by the selected stage's Id wins. Otherwise up to 30 random keys from
        // TipsKey1 to TipsKey{TipsCount} are tried. The result stays empty if none has text.
        var text = Localization.Instance.GetText(itemData.Id.ToString(), TipsIndex);

        if (!string.IsNullOrEmpty(text))
        {
            tip = text;
        }
        else
        {
            for (int i = 0; i < 30; i++)
            {
                tip = Localization.Instance.GetText(string.Format("{0}{1}", TipsKey, UnityEngine.Random.Range(1, TipsCount + 1)), TipsIndex);
                if (!string.IsNullOrEmpty(tip))
                {
                    break;
                }
            }
        }

        return tip;
    }

    protected override void OnProgressChanged()
    {
        UpdateProgress();
    }

    void UpdateProgress()
    {
        Fill.fillAmount = Progress;

        if (Progress >= 1f)
        {
            LoadingText.enabled = false;
        }
    }
}
