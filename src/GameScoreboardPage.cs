/*
 * Page that posts the player's XP under a device id and shows the returned leaderboard.
 * GetPostFields builds the submission from the saved name and Database.Xp, and refuses when there
 * is no name. UpdateList parses the reply into prefab rows under ItemList and fills the player's
 * own row in MyScore. EnablePage and ShowError lock the buttons and show placeholders while a
 * request is pending or has failed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class GameScoreboardPage : ScoreboardPage
{
    #region Id

    private static string _Id;
    /// <summary>
    /// The device identifier is read once into a static, so every instance sends the same Id.
    /// </summary>
    protected override string Id { get { if (_Id == null) _Id = SystemInfo.deviceUniqueIdentifier; return _Id; } }

    #endregion

    public GameObject ItemPrefab;
    public Transform ItemList;
    public ScoreItem MyScore;
    public InfoDialog Info;

    public Color EvenColor = new Color(0.6f, 0.6f, 0.6f);
    public Color OddColor = new Color(0.9f, 0.9f, 0.9f);

    public Button[] Buttons;

    protected override void EnablePage(bool enable)
    {
        for (int i = 0; i < Buttons.Length; i++)
            Buttons[i].interactable = enable;
    }

    protected override void ShowError(string error)
    {
        Info.Show(Localization.Instance.GetText("InternetError"));
        
        MyScore.Name.text = GlobalSettings.MyInstance.SavedName;
        MyScore.Degree.text = "---";
        MyScore.Xp.text = "---";
    }



    protected override Scoreboard.Field[] GetPostFields()
    {
        // A missing name shows a notice and returns null instead of fields.
        if (string.IsNullOrEmpty(GlobalSettings.MyInstance.SavedName))
        {
            Info.Show(Localization.Instance.GetText("InvalidName"));
            return null;
        }

        // XP is sent as its mixed value and key joined by '|', not as the plain number; Id, Xp and
        // Version are marked for hashing.
        var xp = (SafeLong)Database.Xp;

        return new Scoreboard.Field[]
        {
            new Scoreboard.Field{ Name = "Id", Value = Id,Hash=true},
            new Scoreboard.Field{ Name = "Name", Value = GlobalSettings.MyInstance.SavedName},	
            new Scoreboard.Field{ Name = "Xp", Value = string.Format("{0}|{1}",xp.MixedValue,xp.Key),Hash=true},	
            new Scoreboard.Field{ Name = "Version", Value = GlobalSettings.MyInstance.BundleVersion.ToString(),Hash=true},	
        };
    }

    /// <summary>
    /// The reply has one item per line: a row count, then that many "Name|Xp" lines, then the
    /// player's "Name|Xp|Degree" line. For "2", "A|900", "B|700", "Me|50|14", rows A and B get
    /// degrees 1 and 2, and MyScore shows Me, 50, 14.
    /// </summary>
    protected override void UpdateList(string data)
    {
        // An empty reply leaves the old list untouched.
        if (string.IsNullOrEmpty(data))
            return;

        Utility.DestroyChildren(ItemList);

        var sr = new System.IO.StringReader(data);

        var str = sr.ReadLine();

        int count = 0;
        int deg = 1;

        if (int.TryParse(str,out count) && count > 0)
        {
            var datas = new ScoreData[count];

            for (int i = 0; i < count; i++)
            {
                str = sr.ReadLine();

                datas[i] = ExtractScoreData(str);

                // Degree is the 1-based position in the reply, not a value read from the line.
                datas[i].Degree = deg++;
            }

            for (int i = 0; i < datas.Length; i++)
            {
                var go = Instantiate(ItemPrefab);
                var item = go.GetComponent<ScoreItem>();

                if (item != null)
                {
                    // Row 0 uses EvenColor, so the colors alternate from the top.
                    item.Background.color = i % 2 == 0 ? EvenColor : OddColor;
                    item.Degree.text = datas[i].Degree.ToString();
                    item.Name.text = datas[i].Name;
                    item.Xp.text = datas[i].Xp.ToString();

                    go.transform.SetParent(ItemList);
                }
            }
        }

        try
        {
            str = sr.ReadLine();

            var myData = ExtractMyScoreData(str);

            // Degree stays -1 when the line is missing or does not have exactly three fields, so
            // dashes are shown.
            if (myData.Degree > 0)
            {
                MyScore.Degree.text = myData.Degree.ToString();
                MyScore.Name.text = myData.Name;
                MyScore.Xp.text = myData.Xp.ToString();

                // A ranked reply also overwrites the saved name with the server's copy.
                GlobalSettings.MyInstance.SavedName = myData.Name;
            }
            else
            {
                MyScore.Degree.text = "---";
                MyScore.Name.text = "---";
                MyScore.Xp.text = "---";
            }
        }
        catch (Exception)
        {
            MyScore.Degree.text = "---";
            MyScore.Name.text = "---";
            MyScore.Xp.text = "---";
        }
    }

    struct ScoreData
    {
        public int Degree;
        public string Name;
        public long Xp;
    }

    private ScoreData ExtractScoreData(string text)
    {
        ScoreData data = new ScoreData
        {
            Name = string.Empty,
            Degree = -1,
            Xp = -1
        };

        try
        {
            var splits = text.Split('|');

            // A line without exactly two fields keeps the empty name and -1 XP; a parse failure,
            // including a null line, gives "---" and -1.
            if (splits.Length == 2)
            {
                data.Name = splits[0].Trim();
                data.Xp = long.Parse(splits[1].Trim());
            }
        }
        catch (Exception)
        {
            data.Name = "---";
            data.Xp = -1;
        }
        return data;
    }
    private ScoreData ExtractMyScoreData(string text)
    {
        ScoreData data = new ScoreData
        {
            Name = string.Empty,
            Degree = -1,
            Xp = -1
        };

        try
        {
            var splits = text.Split('|');

            if (splits.Length == 3)
            {
                data.Name = splits[0].Trim();
                data.Xp = long.Parse(splits[1].Trim());
                data.Degree = int.Parse(splits[2].Trim());
            }
        }
        catch (Exception)
        {
            data.Name = "---";
            data.Xp = -1;
            data.Degree = -1;
        }
        return data;
    }
}
