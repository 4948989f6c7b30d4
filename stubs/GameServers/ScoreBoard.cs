// Stand-in for the game's score board server (getHighscore.php, postScore.php): keeps the posted
// scores in memory, one per player Id, ranked by XP. The Hash is not checked: the game's secret
// stays hidden.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace GameServers
{
    public static class ScoreBoard
    {
        const int Rows = 10;

        class Entry
        {
            public string Id, Name;
            public long Xp;
        }

        static readonly List<Entry> _Entries = new List<Entry>();

        public static byte[] Answer(string url, byte[] body)
        {
            var form = HttpUtility.ParseQueryString(body == null ? string.Empty : Encoding.UTF8.GetString(body));
            var id = form["Id"];
            if (url.EndsWith("/postScore.php"))
            {
                // Xp is the game's SafeLong as "mixed|key".
                var xp = form["Xp"].Split('|');
                var entry = _Entries.Find(e => e.Id == id);
                if (entry == null)
                {
                    _Entries.Add(entry = new Entry { Id = id });
                }
                entry.Name = form["Name"].Replace('|', ' ').Replace('\n', ' ').Replace('\r', ' ');
                entry.Xp = long.Parse(xp[0]) ^ long.Parse(xp[1]);
                return Encoding.UTF8.GetBytes("OK");
            }
            if (!url.EndsWith("/getHighscore.php"))
            {
                return null;
            }
            // The row count, a "name|xp" line per row, then "name|xp|rank" of the asking player.
            var ranked = _Entries.OrderByDescending(e => e.Xp).ToList();
            var sb = new StringBuilder().Append(Math.Min(Rows, ranked.Count)).Append('\n');
            foreach (var e in ranked.Take(Rows))
            {
                sb.Append(e.Name).Append('|').Append(e.Xp).Append('\n');
            }
            int rank = ranked.FindIndex(e => e.Id == id);
            if (rank >= 0)
            {
                sb.Append(ranked[rank].Name).Append('|').Append(ranked[rank].Xp).Append('|').Append(rank + 1).Append('\n');
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
