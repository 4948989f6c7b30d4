// Stand-in for the framework's Skill.Framework.Modules.ScreenShot: saves the screen to a numbered
// PNG file in Directory (persistent data by default).
using System.IO;
using UnityEngine;

namespace Skill.Framework.Modules
{
    public class ScreenShot : MonoBehaviour
    {
        public string Directory;
        public string FileName = "Shot";
        private int _Count;

        public string TakeShot()
        {
            string folder = string.IsNullOrEmpty(Directory) ? Application.persistentDataPath : Directory;
            System.IO.Directory.CreateDirectory(folder);
            var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            string path = Path.Combine(folder, FileName + (++_Count) + ".png");
            File.WriteAllBytes(path, texture.EncodeToPNG());
            Destroy(texture);
            return path;
        }
    }
}
