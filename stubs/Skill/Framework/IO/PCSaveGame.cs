// Replacement of the Skill framework's PCSaveGame: saves an ISavable as XML text (to a string, a file
// or PlayerPrefs) or in binary form (to PlayerPrefs) and loads it back. With a non-empty key the
// stored text is scrambled by it (bytes XOR key, Base64); without one it is stored plainly.
using System;
using System.IO;
using System.Text;

namespace Skill.Framework.IO
{
    public static class PCSaveGame
    {
        public const string RootName = "SaveData";

        public static string SaveToXmlContent(ISavable savable)
        {
            var root = new XmlElement(RootName);
            savable.Save(root, new XmlSaveStream());
            return root.ToString();
        }

        public static void LoadFromXmlContent(ISavable savable, string xml)
        {
            savable.Load(XmlElement.Parse(xml), new XmlLoadStream());
        }

        public static void SaveToXmlFile(ISavable savable, string path, string key = null)
        {
            File.WriteAllText(path, Encode(SaveToXmlContent(savable), key));
        }

        public static void LoadFromXmlFile(ISavable savable, string path, string key = null)
        {
            LoadFromXmlContent(savable, Decode(File.ReadAllText(path), key));
        }

        public static void SaveXmlToPlayerPrefs(ISavable savable, string prefsKey, string key)
        {
            SecurePlayerPrefs.SetString(prefsKey, Encode(SaveToXmlContent(savable), key));
        }

        public static void LoadXmlFromPlayerPrefs(ISavable savable, string prefsKey, string key)
        {
            LoadFromXmlContent(savable, Decode(SecurePlayerPrefs.GetString(prefsKey), key));
        }

        /// <summary> The binary form, stored as Base64 (of the scrambled bytes with a key). </summary>
        public static void SaveBinaryToPlayerPrefs(ISavable savable, string prefsKey, string key)
        {
            var memory = new MemoryStream();
            var stream = new BinarySaveStream(memory);
            savable.Save(stream);
            stream.Flush();
            SecurePlayerPrefs.SetString(prefsKey, Convert.ToBase64String(Scramble(memory.ToArray(), key)));
        }

        public static void LoadBinaryFromPlayerPrefs(ISavable savable, string prefsKey, string key)
        {
            byte[] data = Scramble(Convert.FromBase64String(SecurePlayerPrefs.GetString(prefsKey)), key);
            savable.Load(new BinaryLoadStream(new MemoryStream(data)));
        }

        private static string Encode(string text, string key)
        {
            return string.IsNullOrEmpty(key) ? text : Convert.ToBase64String(Scramble(Encoding.UTF8.GetBytes(text), key));
        }

        private static string Decode(string text, string key)
        {
            return string.IsNullOrEmpty(key) ? text : Encoding.UTF8.GetString(Scramble(Convert.FromBase64String(text), key));
        }

        // XOR with the key's bytes; its own inverse.
        private static byte[] Scramble(byte[] data, string key)
        {
            if (string.IsNullOrEmpty(key)) return data;
            byte[] k = Encoding.UTF8.GetBytes(key);
            for (int i = 0; i < data.Length; i++) data[i] ^= k[i % k.Length];
            return data;
        }
    }
}
