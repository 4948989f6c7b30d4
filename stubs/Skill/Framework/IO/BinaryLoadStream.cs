// Replacement of the Skill framework's BinaryLoadStream: reads back, in the same order, what
// BinarySaveStream writes.
using System;
using System.IO;

namespace Skill.Framework.IO
{
    public class BinaryLoadStream
    {
        private readonly BinaryReader _Reader;

        public BinaryLoadStream(Stream stream) { _Reader = new BinaryReader(stream, System.Text.Encoding.UTF8); }

        private T[] List<T>(Func<T> item)
        {
            int n = _Reader.ReadInt32();
            if (n < 0) return null;
            var array = new T[n];
            for (int i = 0; i < n; i++) array[i] = item();
            return array;
        }

        public int ReadInt() { return _Reader.ReadInt32(); }
        public bool ReadBoolean() { return _Reader.ReadBoolean(); }
        public string ReadString() { return _Reader.ReadBoolean() ? _Reader.ReadString() : null; }
        public int[] ReadIntArray() { return List(ReadInt); }
        public bool[] ReadBooleanArray() { return List(ReadBoolean); }
        public string[] ReadStringArray() { return List(ReadString); }

        public T ReadSavable<T>(Func<T> create) where T : ISavable
        {
            if (!_Reader.ReadBoolean()) return default(T);
            T value = create();
            value.Load(this);
            return value;
        }

        public T[] ReadSavableArray<T>(Func<T> create) where T : ISavable { return List(() => ReadSavable(create)); }
    }
}
