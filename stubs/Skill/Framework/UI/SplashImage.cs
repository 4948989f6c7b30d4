// Replacement of the Skill framework's SplashImage: an image of the splash screen and its size in
// percent of the screen.
using UnityEngine;

namespace Skill.Framework.UI
{
    [System.Serializable]
    public class SplashImage
    {
        public Texture2D Image;
        public float WidthPercent = 100;
        public float HeightPercent = 100;
    }
}
