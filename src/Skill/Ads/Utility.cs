using System;
using System.IO;
using UnityEngine;

namespace Skill.Ads
{
    /// <summary>
    /// Cache files of the ad and inbox downloads (under the persistent data folder) and texture
    /// helpers.
    /// </summary>
    public static class Utility
    {
        static string AdsFolder { get { return Path.Combine(Application.persistentDataPath, "Ads"); } }
        static string NotesFolder { get { return Path.Combine(Application.persistentDataPath, "Notifications"); } }

        public static string GameListSaveFilePath { get { return Path.Combine(AdsFolder, "GameList.xml"); } }
        public static string NotificationListFilePath { get { return Path.Combine(NotesFolder, "NotificationList.xml"); } }

        public static string GetPortraitImageFile(string imageName) { return Path.Combine(AdsFolder, imageName + "_Portrait.png"); }
        public static string GetLandscapeImageFile(string imageName) { return Path.Combine(AdsFolder, imageName + "_Landscape.png"); }
        public static string GetSmallBannerImageFile(string imageName) { return Path.Combine(AdsFolder, imageName + "_Banner.png"); }
        public static string GetMovieFile(string imageName) { return Path.Combine(AdsFolder, imageName + ".mp4"); }
        public static string GetNoteImageFile(string imageName) { return Path.Combine(NotesFolder, imageName + ".png"); }

        public static bool IsPortrait { get { return Screen.height > Screen.width; } }
        public static bool IsLandscape { get { return !IsPortrait; } }

        /// <summary>
        /// Writes the texture as PNG, creating the folder; false when it fails.
        /// </summary>
        public static bool SaveTextureToFile(Texture2D texture, string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, texture.EncodeToPNG());
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The image in the file, or null when there is none or it can't be read.
        /// </summary>
        public static Texture2D LoadTexture(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            var texture = new Texture2D(2, 2);
            return texture.LoadImage(File.ReadAllBytes(path)) ? texture : null;
        }
    }
}
