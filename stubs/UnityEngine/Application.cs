// Stand-in for the Unity engine's Application, SystemInfo and PlayerPrefs (no engine here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity's persistentDataPath is read-only; this stub lets the host set it, and doing
            // so drops the cached PlayerPrefs.
            set { dataPath = value; PlayerPrefs.cache = null; }
        }

        public static readonly List<string> OpenedURLs = new List<string>();
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Unity opens the URL, but this stub only prints it and records it in OpenedURLs.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
            OpenedURLs.Add(url);
        }

    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> cache;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (cache == null)
                    cache = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return cache;
            }
        }

        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }
}
