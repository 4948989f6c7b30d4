// Stand-in for Unity's UnityEngine.Texture2D: plain image data. LoadImage keeps the encoded bytes
// (taking the size from a PNG header) and EncodeToPNG/EncodeToJPG give them back; nothing is
// decoded or rendered, so ReadPixels reads nothing.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        [SerializeField] byte[] _Data = new byte[0];

        public Texture2D(int width, int height)
        {
            _Width = width;
            _Height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // True for PNG or JPEG data, as only those load in Unity.
        public bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            bool jpg = data != null && data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
            if (!png && !jpg) return false;
            _Data = (byte[])data.Clone();
            if (png)
            {
                _Width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                _Height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public byte[] EncodeToPNG() { return (byte[])_Data.Clone(); }
        public byte[] EncodeToJPG() { return (byte[])_Data.Clone(); }
    }
}
