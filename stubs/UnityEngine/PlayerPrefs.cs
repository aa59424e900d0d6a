// Stand-in for Unity's PlayerPrefs (UnityEngine): int and string values kept in a JSON file (written on every change and on Save).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string[]> values; // key -> [type i/s, value]

        public static string FilePath
        {
            // Unity keeps these values in the platform's preference store, such as the registry on
            // Windows, not in a file under persistentDataPath.
            get => path ??= Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            set { path = value; values = null; }
        }

        static Dictionary<string, string[]> Values =>
            values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();

        static string Get(string key, string type) => Values.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;
        static void Set(string key, string type, string value) { Values[key] = new[] { type, value }; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value);
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
