// Stand-in for the game's score board server (getHighscore.php, postScore.php): keeps the posted
// scores, one per player Id, ranked by XP, in its table file scores.txt in the folder the start setting
// GAME_SERVERS_DIR names (by default one beside the default save folder), so every start of the game
// lists them. The Hash is not checked: the game's secret stays hidden.
using System;
using System.Collections.Generic;
using System.IO;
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

        // The table: an "Id|Name|Xp" line per player.
        static string TableFile
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_SERVERS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-servers") : dir, "scores.txt");
            }
        }

        public static byte[] Answer(string url, byte[] body)
        {
            var form = HttpUtility.ParseQueryString(body == null ? string.Empty : Encoding.UTF8.GetString(body));
            var id = form["Id"];
            var entries = File.Exists(TableFile) ? File.ReadAllLines(TableFile).Select(l => l.Split('|'))
                .Select(f => new Entry { Id = f[0], Name = f[1], Xp = long.Parse(f[2]) }).ToList() : new List<Entry>();
            if (url.EndsWith("/postScore.php"))
            {
                // Xp is the game's SafeLong as "mixed|key".
                var xp = form["Xp"].Split('|');
                var entry = entries.Find(e => e.Id == id);
                if (entry == null)
                {
                    entries.Add(entry = new Entry { Id = id });
                }
                entry.Name = form["Name"].Replace('|', ' ').Replace('\n', ' ').Replace('\r', ' ');
                entry.Xp = long.Parse(xp[0]) ^ long.Parse(xp[1]);
                Directory.CreateDirectory(Path.GetDirectoryName(TableFile));
                File.WriteAllLines(TableFile, entries.Select(e => e.Id + "|" + e.Name + "|" + e.Xp));
                return Encoding.UTF8.GetBytes("OK");
            }
            if (!url.EndsWith("/getHighscore.php"))
            {
                return null;
            }
            // The row count, a "name|xp" line per row, then "name|xp|rank" of the asking player.
            var ranked = entries.OrderByDescending(e => e.Xp).ToList();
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
