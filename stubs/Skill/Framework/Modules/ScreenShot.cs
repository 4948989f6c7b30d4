// Stand-in for the framework's Skill.Framework.Modules.ScreenShot: saves the screen to a numbered
// PNG file in the persistent data folder.
using System.IO;
using UnityEngine;

namespace Skill.Framework.Modules
{
    public class ScreenShot : MonoBehaviour
    {
        private int _Count;

        public void TakeShot()
        {
            var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Shot" + (++_Count) + ".png"), texture.EncodeToPNG());
            Destroy(texture);
        }
    }
}
