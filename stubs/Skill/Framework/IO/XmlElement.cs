// Replacement of the Skill framework's XmlElement: a small XML element (name, attributes, text or
// child elements) that writes itself as XML text and parses it back (through System.Xml.Linq).
using System.Collections.Generic;
using System.Xml.Linq;

namespace Skill.Framework.IO
{
    public class XmlElement
    {
        private readonly List<XmlElement> _Children = new List<XmlElement>();
        private readonly Dictionary<string, string> _Attributes = new Dictionary<string, string>();

        public string Name { get; private set; }
        /// <summary> Text of an element without children. </summary>
        public string Value { get; set; }
        public List<XmlElement> Children { get { return _Children; } }
        public XmlElement FirstChild { get { return _Children.Count > 0 ? _Children[0] : null; } }

        public XmlElement(string name) { Name = name; Value = string.Empty; }

        public void AppendChild(XmlElement child) { _Children.Add(child); }

        /// <summary> The child after the given one; null at the end. </summary>
        public XmlElement GetNextSibling(XmlElement child)
        {
            int i = _Children.IndexOf(child);
            return i >= 0 && i + 1 < _Children.Count ? _Children[i + 1] : null;
        }

        public string GetAttribute(string name)
        {
            string value;
            return _Attributes.TryGetValue(name, out value) ? value : null;
        }

        public void SetAttribute(string name, string value) { _Attributes[name] = value; }

        public override string ToString() { return ToXElement().ToString(); }

        private XElement ToXElement()
        {
            var x = new XElement(Name);
            foreach (var a in _Attributes) x.SetAttributeValue(a.Key, a.Value);
            foreach (var c in _Children) x.Add(c.ToXElement());
            if (_Children.Count == 0 && !string.IsNullOrEmpty(Value)) x.Value = Value;
            return x;
        }

        public static XmlElement Parse(string xml)
        {
            return FromXElement(XDocument.Parse(xml, LoadOptions.PreserveWhitespace).Root);
        }

        private static XmlElement FromXElement(XElement x)
        {
            var e = new XmlElement(x.Name.LocalName);
            foreach (var a in x.Attributes()) e._Attributes[a.Name.LocalName] = a.Value;
            foreach (var c in x.Elements()) e._Children.Add(FromXElement(c));
            if (e._Children.Count == 0) e.Value = x.Value;
            return e;
        }
    }
}
