// Replacement of the Skill framework's ScreenSizeChange: tells when the screen size differs from the
// last check (also on the first).
using UnityEngine;

namespace Skill.Framework.IO
{
    public struct ScreenSizeChange
    {
        private bool _Checked;

        public int Width { get; private set; }
        public int Height { get; private set; }

        public bool IsChanged
        {
            get
            {
                if (_Checked && Width == Screen.width && Height == Screen.height) return false;
                _Checked = true;
                Width = Screen.width;
                Height = Screen.height;
                return true;
            }
        }
    }
}
