// Replacement of the Skill framework's BinarySaveStream: writes values in order (strings, arrays and
// savables with a null mark, arrays with their length).
using System.IO;

namespace Skill.Framework.IO
{
    public class BinarySaveStream
    {
        private readonly BinaryWriter _Writer;

        public BinarySaveStream(Stream stream) { _Writer = new BinaryWriter(stream, System.Text.Encoding.UTF8); }

        private bool WriteLength(System.Array array)
        {
            _Writer.Write(array == null ? -1 : array.Length);
            return array != null;
        }

        public void Write(int value) { _Writer.Write(value); }
        public void Write(bool value) { _Writer.Write(value); }

        public void Write(string value)
        {
            _Writer.Write(value != null);
            if (value != null) _Writer.Write(value);
        }

        public void Write(int[] value) { if (WriteLength(value)) foreach (var v in value) Write(v); }
        public void Write(bool[] value) { if (WriteLength(value)) foreach (var v in value) Write(v); }
        public void Write(string[] value) { if (WriteLength(value)) foreach (var v in value) Write(v); }

        public void Write<T>(T value) where T : ISavable
        {
            _Writer.Write(value != null);
            if (value != null) value.Save(this);
        }

        public void Write<T>(T[] value) where T : ISavable { if (WriteLength(value)) foreach (var v in value) Write(v); }

        public void Flush() { _Writer.Flush(); }
    }
}
