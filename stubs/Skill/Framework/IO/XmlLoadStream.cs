// Replacement of the Skill framework's XmlLoadStream: reads back the values XmlSaveStream writes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Skill.Framework.IO
{
    public class XmlLoadStream
    {
        private static bool IsNull(XmlElement e) { return e.GetAttribute("null") == "true"; }

        private static T[] List<T>(XmlElement e, Func<XmlElement, T> item)
        {
            if (IsNull(e)) return null;
            var list = new List<T>();
            foreach (var c in e.Children) list.Add(item(c));
            return list.ToArray();
        }

        public int ReadInt(XmlElement e) { return int.Parse(e.Value.Trim(), CultureInfo.InvariantCulture); }
        public bool ReadBoolean(XmlElement e) { string v = e.Value.Trim(); return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase); }
        public string ReadString(XmlElement e) { return IsNull(e) ? null : e.Value; }
        public int[] ReadIntArray(XmlElement e) { return List(e, ReadInt); }
        public bool[] ReadBooleanArray(XmlElement e) { return List(e, ReadBoolean); }
        public string[] ReadStringArray(XmlElement e) { return List(e, ReadString); }

        public T ReadSavable<T>(XmlElement e, Func<T> create) where T : ISavable
        {
            if (IsNull(e)) return default(T);
            T value = create();
            value.Load(e, this);
            return value;
        }

        public T[] ReadSavableArray<T>(XmlElement e, Func<T> create) where T : ISavable
        {
            return List(e, c => ReadSavable(c, create));
        }
    }
}
