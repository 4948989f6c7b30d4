// Replacement of the Skill framework's XmlSaveStream: makes the XmlElement of a named value (null
// strings, arrays and savables are marked null="true"; array items are <Item> children).
using System.Globalization;

namespace Skill.Framework.IO
{
    public class XmlSaveStream
    {
        private static XmlElement Leaf(string name, string value)
        {
            var e = new XmlElement(name);
            if (value == null) e.SetAttribute("null", "true");
            else e.Value = value;
            return e;
        }

        private static XmlElement List<T>(string name, T[] items, System.Func<T, XmlElement> item)
        {
            var e = new XmlElement(name);
            if (items == null) e.SetAttribute("null", "true");
            else foreach (var i in items) e.AppendChild(item(i));
            return e;
        }

        public XmlElement Create(string name, int value) { return Leaf(name, value.ToString(CultureInfo.InvariantCulture)); }
        public XmlElement Create(string name, bool value) { return Leaf(name, value ? "true" : "false"); }
        public XmlElement Create(string name, string value) { return Leaf(name, value); }
        public XmlElement Create(string name, int[] value) { return List(name, value, v => Create("Item", v)); }
        public XmlElement Create(string name, bool[] value) { return List(name, value, v => Create("Item", v)); }
        public XmlElement Create(string name, string[] value) { return List(name, value, v => Create("Item", v)); }

        public XmlElement Create<T>(string name, T value) where T : ISavable
        {
            var e = new XmlElement(name);
            if (value == null) e.SetAttribute("null", "true");
            else value.Save(e, this);
            return e;
        }

        public XmlElement Create<T>(string name, T[] value) where T : ISavable
        {
            return List(name, value, v => Create("Item", v));
        }
    }
}
