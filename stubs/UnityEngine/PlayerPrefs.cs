// Stand-in for Unity's UnityEngine.PlayerPrefs: values kept in a file in the folder named by the
// environment variable GAME_PREFS_DIR (default <LocalApplicationData>/game-prefs); Save writes the file,
// which is read at the first use and at each EngineHost.Reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _Values;
        static string _Folder;

        internal static string Folder
        {
            get
            {
                if (_Values == null) Load();
                return _Folder;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (_Values == null) Load();
                return _Values;
            }
        }

        static string FilePath => Path.Combine(_Folder, "prefs.dat");

        internal static void Load()
        {
            var dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
            _Folder = string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-prefs") : dir;
            _Values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            try
            {
                using (var r = new BinaryReader(File.OpenRead(FilePath)))
                    for (int n = r.ReadInt32(); n > 0; n--)
                    {
                        var key = r.ReadString();
                        switch (r.ReadByte())
                        {
                            case 0: _Values[key] = r.ReadInt32(); break;
                            case 1: _Values[key] = r.ReadSingle(); break;
                            default: _Values[key] = r.ReadString(); break;
                        }
                    }
            }
            catch (IOException e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
        }

        /// <summary>
        /// Unlike Unity, which also writes its prefs when the application quits, this stub puts
        /// values in the file only when Save is called.
        /// </summary>
        public static void Save()
        {
            if (_Values == null) return;
            Directory.CreateDirectory(_Folder);
            using (var w = new BinaryWriter(File.Create(FilePath + ".tmp")))
            {
                w.Write(_Values.Count);
                foreach (var p in _Values)
                {
                    w.Write(p.Key);
                    if (p.Value is int i) { w.Write((byte)0); w.Write(i); }
                    else if (p.Value is float f) { w.Write((byte)1); w.Write(f); }
                    else { w.Write((byte)2); w.Write((string)p.Value); }
                }
            }
            File.Move(FilePath + ".tmp", FilePath, true);
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
    }
}
