/*
 * Holds the cross-promotion list and reads and writes it in both the XML and the binary forms of
 * the framework's save streams. GameList owns an array of Game entries, each describing one
 * promoted game with its artwork links, texts, ordering numbers and flags, and an array of Media
 * entries, each naming a publishing app and the package names it may show. Every class follows one
 * pattern: a Save and a Load for each form, and a static Create method that the array readers call
 * to make each element. XML loading matches children by element name, so their order is free,
 * while binary loading must read fields in exactly the order they were written.
 */
using Skill.Framework.IO;

namespace Skill.Ads
{
    /// <summary>
    /// The cross-promotion list the server sends (GameList.xml): the games to advertise and, per
    /// publishing app (Media), which of them it may show.
    /// </summary>
    [System.Serializable]
    public class GameList : ISavable
    {
        [System.Serializable]
        public class Game : ISavable
        {
            /// <summary>
            /// Plain strings, saved and loaded in this order in the binary form; the Url fields
            /// hold links to the game's artwork and movie.
            /// </summary>
            public string PackageName, ImageName, SmallBannerImageUrl, LandscapeImageUrl, PortraitImageUrl, MovieUrl, Title, Description, DeveloperName, Webpage;
            // A higher Version replaces the cached media; a higher Priority comes first.
            public int Version, Priority;
            /// <summary>
            /// Boolean flags, all saved and loaded in this declaration order in the binary form,
            /// after Version and Priority.
            /// </summary>
            public bool Persian, Pinglish, IgnoreIfViwed, CheckInstall, ShowDeveloperPage, GlobalMarket, Bazaar, Myket, Cando, IranApps, Jhoobin, GooglePlay;

            // Changes are not tracked: a save always writes.
            public bool IsDirty { get { return true; } }
            /// <summary>
            /// There is nothing to reset, since IsDirty never changes.
            /// </summary>
            public void SetAsClean() { }
            /// <summary>
            /// Passed to ReadSavableArray as the factory for each Game element.
            /// </summary>
            public static Game CreateGame() { return new Game(); }

            /// <summary>
            /// Writes one child element per field under e, named after the field; Load reads them
            /// back by the same names, so renaming only one side silently drops that field on load.
            /// </summary>
            public void Save(XmlElement e, XmlSaveStream stream)
            {
                e.AppendChild(stream.Create("PackageName", PackageName));
                e.AppendChild(stream.Create("ImageName", ImageName));
                e.AppendChild(stream.Create("SmallBannerImageUrl", SmallBannerImageUrl));
                e.AppendChild(stream.Create("LandscapeImageUrl", LandscapeImageUrl));
                e.AppendChild(stream.Create("PortraitImageUrl", PortraitImageUrl));
                e.AppendChild(stream.Create("MovieUrl", MovieUrl));
                e.AppendChild(stream.Create("Title", Title));
                e.AppendChild(stream.Create("Description", Description));
                e.AppendChild(stream.Create("DeveloperName", DeveloperName));
                e.AppendChild(stream.Create("Webpage", Webpage));
                e.AppendChild(stream.Create("Version", Version));
                e.AppendChild(stream.Create("Priority", Priority));
                e.AppendChild(stream.Create("Persian", Persian));
                e.AppendChild(stream.Create("Pinglish", Pinglish));
                e.AppendChild(stream.Create("IgnoreIfViwed", IgnoreIfViwed));
                e.AppendChild(stream.Create("CheckInstall", CheckInstall));
                e.AppendChild(stream.Create("ShowDeveloperPage", ShowDeveloperPage));
                e.AppendChild(stream.Create("GlobalMarket", GlobalMarket));
                e.AppendChild(stream.Create("Bazaar", Bazaar));
                e.AppendChild(stream.Create("Myket", Myket));
                e.AppendChild(stream.Create("Cando", Cando));
                e.AppendChild(stream.Create("IranApps", IranApps));
                e.AppendChild(stream.Create("Jhoobin", Jhoobin));
                e.AppendChild(stream.Create("GooglePlay", GooglePlay));
            }
            /// <summary>
            /// Writes the fields in declaration order, and the binary Load reads the same sequence;
            /// a field that is added or moved must change in both at the same position, and data
            /// written earlier would no longer line up.
            /// </summary>
            public void Save(BinarySaveStream stream)
            {
                stream.Write(PackageName);
                stream.Write(ImageName);
                stream.Write(SmallBannerImageUrl);
                stream.Write(LandscapeImageUrl);
                stream.Write(PortraitImageUrl);
                stream.Write(MovieUrl);
                stream.Write(Title);
                stream.Write(Description);
                stream.Write(DeveloperName);
                stream.Write(Webpage);
                stream.Write(Version);
                stream.Write(Priority);
                stream.Write(Persian);
                stream.Write(Pinglish);
                stream.Write(IgnoreIfViwed);
                stream.Write(CheckInstall);
                stream.Write(ShowDeveloperPage);
                stream.Write(GlobalMarket);
                stream.Write(Bazaar);
                stream.Write(Myket);
                stream.Write(Cando);
                stream.Write(IranApps);
                stream.Write(Jhoobin);
                stream.Write(GooglePlay);
            }
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                // Walks e's child elements one by one; names the switch does not know are skipped,
                // and a field with no element keeps whatever it held before.
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    switch (ie.Name)
                    {
                        case "PackageName": PackageName = stream.ReadString(ie); break;
                        case "ImageName": ImageName = stream.ReadString(ie); break;
                        case "SmallBannerImageUrl": SmallBannerImageUrl = stream.ReadString(ie); break;
                        case "LandscapeImageUrl": LandscapeImageUrl = stream.ReadString(ie); break;
                        case "PortraitImageUrl": PortraitImageUrl = stream.ReadString(ie); break;
                        case "MovieUrl": MovieUrl = stream.ReadString(ie); break;
                        case "Title": Title = stream.ReadString(ie); break;
                        case "Description": Description = stream.ReadString(ie); break;
                        case "DeveloperName": DeveloperName = stream.ReadString(ie); break;
                        case "Webpage": Webpage = stream.ReadString(ie); break;
                        // Version and Priority are read as ints and the rest as strings or
                        // booleans, matching the types Save wrote.
                        case "Version": Version = stream.ReadInt(ie); break;
                        case "Priority": Priority = stream.ReadInt(ie); break;
                        case "Persian": Persian = stream.ReadBoolean(ie); break;
                        case "Pinglish": Pinglish = stream.ReadBoolean(ie); break;
                        case "IgnoreIfViwed": IgnoreIfViwed = stream.ReadBoolean(ie); break;
                        case "CheckInstall": CheckInstall = stream.ReadBoolean(ie); break;
                        case "ShowDeveloperPage": ShowDeveloperPage = stream.ReadBoolean(ie); break;
                        case "GlobalMarket": GlobalMarket = stream.ReadBoolean(ie); break;
                        case "Bazaar": Bazaar = stream.ReadBoolean(ie); break;
                        case "Myket": Myket = stream.ReadBoolean(ie); break;
                        case "Cando": Cando = stream.ReadBoolean(ie); break;
                        case "IranApps": IranApps = stream.ReadBoolean(ie); break;
                        case "Jhoobin": Jhoobin = stream.ReadBoolean(ie); break;
                        case "GooglePlay": GooglePlay = stream.ReadBoolean(ie); break;
                    }
                }
            }
            /// <summary>
            /// Mirrors the binary Save exactly, string by string and flag by flag.
            /// </summary>
            public void Load(BinaryLoadStream stream)
            {
                PackageName = stream.ReadString();
                ImageName = stream.ReadString();
                SmallBannerImageUrl = stream.ReadString();
                LandscapeImageUrl = stream.ReadString();
                PortraitImageUrl = stream.ReadString();
                MovieUrl = stream.ReadString();
                Title = stream.ReadString();
                Description = stream.ReadString();
                DeveloperName = stream.ReadString();
                Webpage = stream.ReadString();
                Version = stream.ReadInt();
                Priority = stream.ReadInt();
                Persian = stream.ReadBoolean();
                Pinglish = stream.ReadBoolean();
                IgnoreIfViwed = stream.ReadBoolean();
                CheckInstall = stream.ReadBoolean();
                ShowDeveloperPage = stream.ReadBoolean();
                GlobalMarket = stream.ReadBoolean();
                Bazaar = stream.ReadBoolean();
                Myket = stream.ReadBoolean();
                Cando = stream.ReadBoolean();
                IranApps = stream.ReadBoolean();
                Jhoobin = stream.ReadBoolean();
                GooglePlay = stream.ReadBoolean();
            }
        }

        [System.Serializable]
        public class Media : ISavable
        {
            /// <summary>
            /// Names the publishing app this entry describes.
            /// </summary>
            public string PackageName;
            public bool Persian;
            // Package names of the games this app may advertise.
            public string[] Games;

            /// <summary>
            /// As in Game, every save writes.
            /// </summary>
            public bool IsDirty { get { return true; } }
            public void SetAsClean() { }
            /// <summary>
            /// The factory ReadSavableArray uses for Media elements.
            /// </summary>
            public static Media CreateMedia() { return new Media(); }

            public void Save(XmlElement e, XmlSaveStream stream)
            {
                e.AppendChild(stream.Create("PackageName", PackageName));
                e.AppendChild(stream.Create("Persian", Persian));
                // The whole string array is written as one Games element and read back with
                // ReadStringArray.
                e.AppendChild(stream.Create("Games", Games));
            }
            public void Save(BinarySaveStream stream)
            {
                stream.Write(PackageName);
                stream.Write(Persian);
                stream.Write(Games);
            }
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    switch (ie.Name)
                    {
                        case "PackageName": PackageName = stream.ReadString(ie); break;
                        case "Persian": Persian = stream.ReadBoolean(ie); break;
                        case "Games": Games = stream.ReadStringArray(ie); break;
                    }
                }
            }
            public void Load(BinaryLoadStream stream)
            {
                // The same order as the binary Save: name, flag, then the array.
                PackageName = stream.ReadString();
                Persian = stream.ReadBoolean();
                Games = stream.ReadStringArray();
            }
        }

        /// <summary>
        /// Each Media's Games lists package names meant to match the PackageName of an entry here.
        /// </summary>
        public Game[] Games;
        public Media[] Medias;
        public string ProductPageFa, ProductPageEn;

        public bool IsDirty { get { return true; } }
        public void SetAsClean() { }
        /// <summary>
        /// Creates an empty list; every field stays null until a Load fills it.
        /// </summary>
        public static GameList CreateGameList() { return new GameList(); }

        public void Save(XmlElement e, XmlSaveStream stream)
        {
            // The two arrays are written first, then the page strings; the XML Load accepts them
            // in any order.
            e.AppendChild(stream.Create("Games", Games));
            e.AppendChild(stream.Create("Medias", Medias));
            e.AppendChild(stream.Create("ProductPageFa", ProductPageFa));
            e.AppendChild(stream.Create("ProductPageEn", ProductPageEn));
        }
        public void Save(BinarySaveStream stream)
        {
            stream.Write(Games);
            stream.Write(Medias);
            stream.Write(ProductPageFa);
            stream.Write(ProductPageEn);
        }
        public void Load(XmlElement e, XmlLoadStream stream)
        {
            for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
            {
                switch (ie.Name)
                {
                    // Nested arrays are read with Game.CreateGame and Media.CreateMedia as the
                    // factories for their entries.
                    case "Games": Games = stream.ReadSavableArray(ie, Game.CreateGame); break;
                    case "Medias": Medias = stream.ReadSavableArray(ie, Media.CreateMedia); break;
                    case "ProductPageFa": ProductPageFa = stream.ReadString(ie); break;
                    case "ProductPageEn": ProductPageEn = stream.ReadString(ie); break;
                }
            }
        }
        public void Load(BinaryLoadStream stream)
        {
            // Arrays first, then the two strings, the order in which the binary Save wrote them.
            Games = stream.ReadSavableArray(Game.CreateGame);
            Medias = stream.ReadSavableArray(Media.CreateMedia);
            ProductPageFa = stream.ReadString();
            ProductPageEn = stream.ReadString();
        }
    }
}
