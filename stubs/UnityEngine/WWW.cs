// Stand-in for Unity's UnityEngine.WWW: reaches no network. The request goes to the stand-in
// server handler registered for its address (EngineHost.RegisterWebHandler); the answer shows on
// a later frame. No handler, a failing one or a null answer ends the request with an error.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly int _Frame;
        readonly byte[] _Bytes;
        readonly string _Error;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }

        WWW(string url, byte[] postData)
        {
            _Frame = Time.frameCount;
            var handler = EngineHost.FindWebHandler(url);
            if (handler == null)
            {
                _Error = "Cannot resolve destination host";
                return;
            }
            try
            {
                _Bytes = handler(url, postData);
                if (_Bytes == null) _Error = "404 Not Found";
            }
            catch (Exception e)
            {
                _Error = e.Message;
            }
        }

        public bool isDone { get { return Time.frameCount > _Frame; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? _Error : null; } }
        public byte[] bytes { get { return isDone && _Error == null ? _Bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        // A new texture from the downloaded image data (unloadable data leaves it blank, 2x2).
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }
}
