// Stand-in for Unity's UnityEngine.WWWForm: form fields, sent url-encoded
// (application/x-www-form-urlencoded) as the body of a WWW post.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder _Body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (_Body.Length > 0) _Body.Append('&');
            _Body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(_Body.ToString()); } }
    }
}
