// Replacement of the Skill framework's SafeLong: a long kept mixed with a key of its own; splits into
// and joins from two ints for storage.
namespace Skill.Framework
{
    public struct SafeLong
    {
        private long _Key;
        private long _Mixed;

        public SafeLong(long value)
        {
            _Key = ((long)SafeInt.Keys.Next() << 31) | (long)SafeInt.Keys.Next();
            _Mixed = value ^ _Key;
        }

        public long Value { get { return _Mixed ^ _Key; } }
        public long Key { get { return _Key; } }
        public long MixedValue { get { return _Mixed; } }

        /// <summary> Joins the low and high 32 bits written by ToDoubleInt. </summary>
        public void FromDoubleInt(SafeInt low, SafeInt high)
        {
            this = new SafeLong(((long)(int)high << 32) | (uint)(int)low);
        }

        /// <summary> The low and high 32 bits. </summary>
        public int[] ToDoubleInt()
        {
            long v = Value;
            return new int[] { (int)v, (int)(v >> 32) };
        }

        public static implicit operator long(SafeLong s) { return s.Value; }
        public static implicit operator SafeLong(long value) { return new SafeLong(value); }
    }
}
