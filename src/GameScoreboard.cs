/*
 * Scoreboard bound to fixed get and post endpoints. Its Security key is built lazily from a
 * resource, and fetch errors are logged and shown to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class GameScoreboard : Scoreboard
{
    #region Sequence

    private string _Seq = null;
    protected override string Security
    {
        get
        {
            // Seven characters at fixed positions of the "PS" string asset form the key; the
            // result is cached, so the asset is loaded and unloaded only on first access.
            if (_Seq == null)
            {
                var data = Resources.Load<StringData>("PS");

                _Seq = new string(new char[]
                {
                    data.Data[5],data.Data[17],data.Data[26],data.Data[41],data.Data[45],data.Data[23],data.Data[61]
                });

                Resources.UnloadAsset(data);
            }

            return _Seq;
        }
    }

    #endregion


    protected override string GetUrl { get { return "http://scores.example/gamedata/EnemyNightmare/getHighscore.php"; } }
    protected override string PostUrl { get { return "http://scores.example/gamedata/EnemyNightmare/postScore.php"; } }

    public InfoDialog Info;
	
    protected override void OnGetError()
    {
        base.OnGetError();

        Debug.LogWarning(Error);
        if (Info != null)
            Info.Show(Localization.Instance.GetText("InternetError"));
    }
}
