// Stand-in for Unity's UnityEngine.SystemInfo: this machine; the device id is stable per PlayerPrefs folder.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Path.GetFullPath(PlayerPrefs.Folder)))).ToLowerInvariant();

        public static string deviceModel => "PC " + RuntimeInformation.OSArchitecture;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }
}
