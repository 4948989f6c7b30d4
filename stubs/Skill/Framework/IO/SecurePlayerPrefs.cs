// Replacement of the Skill framework's SecurePlayerPrefs: strings in PlayerPrefs with a check value
// stored beside each, so a value changed outside the game is noticed (HasBeenEdited).
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Skill.Framework.IO
{
    public static class SecurePlayerPrefs
    {
        private const string CheckSuffix = ".check";

        /// <summary> True when the last value read was not the one the game stored. </summary>
        public static bool HasBeenEdited { get; private set; }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.SetString(key + CheckSuffix, Check(value));
            PlayerPrefs.Save();
        }

        public static string GetString(string key)
        {
            string value = PlayerPrefs.GetString(key, string.Empty);
            HasBeenEdited = PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key + CheckSuffix, string.Empty) != Check(value);
            return value;
        }

        private static string Check(string value)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
        }
    }
}
