// Stand-in for the game's own servers (score board, inbox, cross-promotion list, on .example hosts):
// the addresses the plain handlers on this machine answer; the host registers them at start.
using System;
using System.Collections.Generic;

namespace GameServers
{
    public static class ServerList
    {
        public static readonly Dictionary<string, Func<string, byte[], byte[]>> Handlers = new Dictionary<string, Func<string, byte[], byte[]>>
        {
            { "http://scores.example/gamedata/EnemyNightmare/", ScoreBoard.Answer },
            { "http://fa.notifications.example/gamedata/Adv/", Inbox.Answer },
            { "http://en.notifications.example/gamedata/Adv/", Inbox.Answer },
            { "http://gamedata-fa.example/gamedata/Adv/", PromotionList.Answer },
            { "http://gamedata-en.example/gamedata/ad/", PromotionList.Answer },
        };
    }
}
