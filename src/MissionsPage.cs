/*
 * Shows one mission's description, price and XP and lets the player buy it. Show fetches the
 * mission id once, into a one-element array, and Reload fills or hides the texts. Buy opens a
 * confirmation dialog when the price is affordable, and ConfirmBuy buys the mission, picks the
 * next id and reloads. An id of -1 means no mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsPage : MenuPage
{
    public Text Description;

    public Text Price;

    public Text Xp;

    private int[] _MissionsId;

    /// <summary>
    /// Price recorded by the last Buy call and reused for the analytics entry in ConfirmBuy.
    /// </summary>
    private int _Price;

    public override void Show()
    {
        base.Show();

        // Null only before the first Show, so the mission is fetched once and later Shows keep the
        // current one.
        if (_MissionsId == null)
        {
            _MissionsId = new int[1];
            Database.GetMissionsId(ref _MissionsId);
            Reload();
        }
    }

    public void Buy()
    {
        if (_MissionsId[0] != -1)
        {
            var missionData = (MissionData)Database.GetItem(_MissionsId[0], ItemType.Mission);

            var price = (int)missionData.SafePrice;

            // A zero or negative price does nothing. Otherwise an unaffordable price opens the
            // shared buy page instead of the confirmation dialog.
            if (price > 0)
            {
                if (Database.CanBuy(price))
                {
                    Menu.DefaultDialog.Show(ConfirmBuy, TextManager.GetText("AYS"), TextManager.GetText("NoXPIfYouBuy"));
                }
                else
                {
                    Menu.ShowPage(SharedPages.Instance.BuyPage);
                }
            }

            _Price = price;
        }
    }

    void Reload()
    {
        if (_MissionsId[0] != -1)
        {
            var missionData = (MissionData)Database.GetItem(_MissionsId[0], ItemType.Mission);
            Description.enabled = true;

            Description.text = GetDescription(missionData);

            Price.enabled = true;
            Price.text = TextManager.GetText((int)missionData.SafePrice);

            Xp.enabled = true;
            Xp.text = TextManager.GetText(missionData.XP);
        }
        else
        {
            Description.enabled = false;
            Price.enabled = false;
            Xp.enabled = false;
        }
    }

    void ConfirmBuy()
    {
        var missionData = (MissionData)Database.GetItem(_MissionsId[0], ItemType.Mission);

        Database.BuyMission(missionData);

        // After the reset the slot holds -1 and -1 entries are skipped, so Contains finds no match
        // and the first other id is shown. With none, the slot stays -1 and Reload hides the
        // texts.
        _MissionsId[0] = -1;
        int[] ids = new int[1];
        Database.GetMissionsId(ref ids);

        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] == -1)
            {
                continue;
            }

            if (!Contains(_MissionsId, ids[i]))
            {
                _MissionsId[0] = ids[i];
                break;
            }
        }

        Reload();

        if (GoogleAnalytics.Analytics != null)
        {
            GoogleAnalytics.Analytics.LogItem("Buy Challenge", "Challenge", name, "Challenge", _Price, 0, TextManager.CurrencyCode);

        }
    }

    static bool Contains(int[] array, int id)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only kill-enemy missions get text; EarnScore, TakeDamage and any other type yield an empty
    /// string.
    /// </summary>
    string GetDescription(MissionData mission)
    {
        switch (mission.MissionType)
        {
            case MissionType.EarnScore:
                break;
            case MissionType.KillEnemy:
                return GetDescription((EnemyCounterMissionData)mission);
            case MissionType.TakeDamage:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Takes the first rule that matches: grenade only, bullet only, no damage allowed, then no
    /// cover allowed. Each fills the enemy count into its localized text, and a mission matching
    /// none gets an empty string.
    /// </summary>
    string GetDescription(EnemyCounterMissionData mission)
    {
        if (mission.Grenade && !mission.Bullet && !mission.Mortar)
        {
            return string.Format(Skill.Framework.Localization.Instance.GetText("KillByGrenade", 2), mission.NumberOfEnemy);
        }
        else if (!mission.Grenade && mission.Bullet && !mission.Mortar)
        {
            return string.Format(Skill.Framework.Localization.Instance.GetText("KillWGrenade", 2), mission.NumberOfEnemy);
        }
        else if (!mission.CanDamage)
        {
            return string.Format(Skill.Framework.Localization.Instance.GetText("KillWDamage", 2), mission.NumberOfEnemy);
        }
        else if (!mission.CanCover)
        {
            return string.Format(Skill.Framework.Localization.Instance.GetText("KillWCover", 2), mission.NumberOfEnemy);
        }
        else
        {
            return string.Empty;
        }
    }
}
