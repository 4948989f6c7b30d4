/*
 * Records the games whose ad the player has opened, as an array of package names that can be saved
 * and loaded through the framework's ISavable streams in XML or binary form. For XML, the outer
 * list and each Game write one named element per field; for binary, they write only the bare
 * values. Each Load must read back exactly what the matching Save wrote. The static Create methods
 * are the factories passed to ReadSavableArray, which builds an empty object and then calls its
 * Load.
 */
using Skill.Framework.IO;

namespace Skill.Ads
{
    /// <summary>
    /// Games whose ad the player has opened (kept in PlayerPrefs by AdvertisementManager).
    /// </summary>
    [System.Serializable]
    public class ViewedGames : ISavable
    {
        [System.Serializable]
        public class Game : ISavable
        {
            public string PackageName;

            // Changes are not tracked: a save always writes.
            public bool IsDirty { get { return true; } }
            public void SetAsClean() { }
            public static Game CreateGame() { return new Game(); }

            public void Save(XmlElement e, XmlSaveStream stream)
            {
                e.AppendChild(stream.Create("PackageName", PackageName));
            }
            public void Save(BinarySaveStream stream)
            {
                stream.Write(PackageName);
            }
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                // Child elements are matched by name, so their order does not matter. Unknown
                // elements are skipped, and if there is no PackageName element the field keeps its
                // current value.
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    if (ie.Name == "PackageName")
                        PackageName = stream.ReadString(ie);
                }
            }
            public void Load(BinaryLoadStream stream)
            {
                // Binary data carries no names, so this must read exactly what
                // Save(BinarySaveStream) wrote, in the same order.
                PackageName = stream.ReadString();
            }
        }

        public Game[] Games;

        public bool IsDirty { get { return true; } }
        public void SetAsClean() { }
        public static ViewedGames CreateViewedGames() { return new ViewedGames(); }

        public void Save(XmlElement e, XmlSaveStream stream)
        {
            e.AppendChild(stream.Create("Games", Games));
        }
        public void Save(BinarySaveStream stream)
        {
            stream.Write(Games);
        }
        public void Load(XmlElement e, XmlLoadStream stream)
        {
            for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
            {
                if (ie.Name == "Games")
                    Games = stream.ReadSavableArray(ie, Game.CreateGame);
            }
        }
        public void Load(BinaryLoadStream stream)
        {
            Games = stream.ReadSavableArray(Game.CreateGame);
        }
    }
}
