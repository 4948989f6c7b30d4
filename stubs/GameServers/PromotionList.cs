// Stand-in for the game's cross-promotion server (GameList.xml and its images): two other games, in
// the XML form the game's GameList reads; every image is a 1x1 PNG.
using System;
using System.Text;

namespace GameServers
{
    public static class PromotionList
    {
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        public static byte[] Answer(string url, byte[] body)
        {
            if (url.EndsWith(".png"))
            {
                return Png;
            }
            if (!url.EndsWith("/GameList.xml"))
            {
                return null;
            }
            // The Persian list's games are marked Persian.
            var folder = url.Substring(0, url.LastIndexOf('/') + 1);
            var persian = url.StartsWith("http://gamedata-fa.") ? "true" : "false";
            return Encoding.UTF8.GetBytes("<GameList><Games>"
                + Game(folder, persian, "com.example.racer", "Racer", "Race through the city at night.", 2)
                + Game(folder, persian, "com.example.blocks", "Blocks", "Stack the falling blocks.", 1)
                + "</Games><ProductPageFa>http://games.example/fa/</ProductPageFa><ProductPageEn>http://games.example/</ProductPageEn></GameList>");
        }

        static string Game(string folder, string persian, string package, string name, string description, int priority)
        {
            return "<Item><PackageName>" + package + "</PackageName><ImageName>" + name + "</ImageName><SmallBannerImageUrl>" + folder + name
                + "_Banner.png</SmallBannerImageUrl><LandscapeImageUrl>" + folder + name + "_Landscape.png</LandscapeImageUrl><PortraitImageUrl>"
                + folder + name + "_Portrait.png</PortraitImageUrl><Title>" + name + "</Title><Description>" + description + "</Description><Version>1</Version><Priority>"
                + priority + "</Priority><Persian>" + persian + "</Persian><Bazaar>true</Bazaar><Myket>true</Myket><GooglePlay>true</GooglePlay></Item>";
        }
    }
}
