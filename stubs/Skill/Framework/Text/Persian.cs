// Replacement of the Skill framework's Persian text helper: Latin digits to Persian digits, and text
// typed on a Latin keyboard to the letters of the same keys on the standard Persian layout.
using System.Text;

namespace Skill.Framework.Text
{
    public static class Persian
    {
        private const string Keys = "qwertyuiop[]asdfghjkl;'zxcvbnm,";
        private const string Letters = "ضصثقفغعهخحجچشسیبلاتنمکگظطزرذدپو";

        public static string Convert(int number) { return Convert(number.ToString()); }

        public static string Convert(string text)
        {
            if (text == null) return null;
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                int k = Keys.IndexOf(c);
                if (c >= '0' && c <= '9') sb.Append((char)('\u06F0' + (c - '0')));
                else if (k >= 0) sb.Append(Letters[k]);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
