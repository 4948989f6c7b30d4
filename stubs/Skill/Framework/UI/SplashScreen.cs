// Replacement of the Skill framework's SplashScreen: shows its Images one after another for
// ImageTime seconds each, then loads NextScene.
using UnityEngine;

namespace Skill.Framework.UI
{
    public class SplashScreen : MonoBehaviour
    {
        public SplashImage[] Images = new SplashImage[0];
        public float ImageTime = 2;
        public string NextScene = "MainMenu";

        private int _Index = -1;
        private TimeWatch _ImageTW;

        protected virtual void Start() { Next(); }

        private void Next()
        {
            _Index++;
            if (_Index < Images.Length) _ImageTW.Begin(ImageTime, true);
            else LevelLoadManager.Instance.LoadLevel(NextScene, false);
        }

        void Update()
        {
            if (_ImageTW.IsEnabledAndOver)
            {
                _ImageTW.End();
                Next();
            }
        }
    }
}
