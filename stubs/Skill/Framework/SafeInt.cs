// Replacement of the Skill framework's SafeInt: an int kept mixed with a key of its own, read back
// plainly through Value and the implicit conversions.
namespace Skill.Framework
{
    public struct SafeInt
    {
        internal static readonly System.Random Keys = new System.Random();

        private int _Key;
        private int _Mixed;

        public SafeInt(int value)
        {
            _Key = Keys.Next();
            _Mixed = value ^ _Key;
        }

        public int Value { get { return _Mixed ^ _Key; } }

        public static implicit operator int(SafeInt s) { return s.Value; }
        public static implicit operator SafeInt(int value) { return new SafeInt(value); }
    }
}
