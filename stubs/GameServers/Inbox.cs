// Stand-in for the game's inbox server (NotificationList.xml): two plain notifications for this game,
// in the XML form the game's NotificationList reads.
using System.Text;
using UnityEngine;

namespace GameServers
{
    public static class Inbox
    {
        public static byte[] Answer(string url, byte[] body)
        {
            if (!url.EndsWith("/NotificationList.xml"))
            {
                return null;
            }
            return Encoding.UTF8.GetBytes("<NotificationList><Notifications>"
                + Note(1, "Welcome", "Thanks for playing. News about the game shows here.", null)
                + Note(2, "New version", "A new version of the game is on the market.", "http://games.example/")
                + "</Notifications></NotificationList>");
        }

        static string Note(int id, string title, string text, string link)
        {
            return "<Item><Id>" + id + "</Id><BundleIdentifier>" + Application.bundleIdentifier + "</BundleIdentifier><Title>" + title
                + "</Title><Text>" + text + "</Text>" + (link != null ? "<Link>" + link + "</Link>" : string.Empty) + "</Item>";
        }
    }
}
