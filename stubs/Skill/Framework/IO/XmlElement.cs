// Replacement of the Skill framework's XmlElement: a small XML element (name, attributes, text or
// child elements) that writes itself as XML text and parses it back.
using System.Collections.Generic;
using System.Text;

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

        public override string ToString()
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
            Write(sb, 0);
            return sb.ToString();
        }

        private void Write(StringBuilder sb, int depth)
        {
            sb.Append(' ', depth * 2).Append('<').Append(Name);
            foreach (var a in _Attributes) sb.Append(' ').Append(a.Key).Append("=\"").Append(Escape(a.Value)).Append('"');
            if (_Children.Count > 0)
            {
                sb.Append(">\n");
                foreach (var c in _Children) c.Write(sb, depth + 1);
                sb.Append(' ', depth * 2);
            }
            else if (string.IsNullOrEmpty(Value))
            {
                sb.Append("/>\n");
                return;
            }
            else sb.Append('>').Append(Escape(Value));
            sb.Append("</").Append(Name).Append(">\n");
        }

        private static string Escape(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\r", "&#13;");
        }

        public static XmlElement Parse(string xml)
        {
            int i = 0;
            XmlElement root = null;
            while (root == null)
            {
                i = xml.IndexOf('<', i);
                if (i < 0) throw new System.FormatException("No XML element");
                if (xml[i + 1] == '?' || xml[i + 1] == '!') i = Skip(xml, i);
                else root = ParseElement(xml, ref i);
            }
            return root;
        }

        // Skips a declaration or comment starting at '<'.
        private static int Skip(string xml, int i)
        {
            int end = string.CompareOrdinal(xml, i, "<!--", 0, 4) == 0 ? xml.IndexOf("-->", i) + 3 : xml.IndexOf('>', i) + 1;
            if (end <= 0) throw new System.FormatException("Unclosed markup");
            return end;
        }

        private static XmlElement ParseElement(string xml, ref int i)
        {
            i++;
            var e = new XmlElement(ReadName(xml, ref i));
            while (true)
            {
                SkipSpace(xml, ref i);
                if (xml[i] == '/') { i += 2; return e; }
                if (xml[i] == '>') { i++; break; }
                string name = ReadName(xml, ref i);
                SkipSpace(xml, ref i);
                i++; // '='
                SkipSpace(xml, ref i);
                char quote = xml[i++];
                int end = xml.IndexOf(quote, i);
                e._Attributes[name] = Unescape(xml.Substring(i, end - i));
                i = end + 1;
            }
            var text = new StringBuilder();
            while (true)
            {
                int lt = xml.IndexOf('<', i);
                if (lt < 0) throw new System.FormatException("Unclosed element " + e.Name);
                text.Append(xml, i, lt - i);
                i = lt;
                if (xml[i + 1] == '/')
                {
                    i = xml.IndexOf('>', i) + 1;
                    if (e._Children.Count == 0) e.Value = Unescape(text.ToString());
                    return e;
                }
                if (xml[i + 1] == '!' || xml[i + 1] == '?') i = Skip(xml, i);
                else e._Children.Add(ParseElement(xml, ref i));
            }
        }

        private static string ReadName(string xml, ref int i)
        {
            int start = i;
            while (!char.IsWhiteSpace(xml[i]) && xml[i] != '>' && xml[i] != '/' && xml[i] != '=') i++;
            return xml.Substring(start, i - start);
        }

        private static void SkipSpace(string xml, ref int i)
        {
            while (char.IsWhiteSpace(xml[i])) i++;
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('&') < 0) return s;
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                int semi = s[i] == '&' ? s.IndexOf(';', i) : -1;
                if (semi < 0) { sb.Append(s[i]); continue; }
                string entity = s.Substring(i + 1, semi - i - 1);
                i = semi;
                switch (entity)
                {
                    case "lt": sb.Append('<'); break;
                    case "gt": sb.Append('>'); break;
                    case "amp": sb.Append('&'); break;
                    case "quot": sb.Append('"'); break;
                    case "apos": sb.Append('\''); break;
                    default:
                        sb.Append((char)(entity.StartsWith("#x") ? System.Convert.ToInt32(entity.Substring(2), 16) : int.Parse(entity.Substring(1))));
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
