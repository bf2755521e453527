// Stand-in for Unity's PlayerPrefs: saved in a file, so progress survives a restart of the player.
// Each line of the file is "I" or "S", a tab, the key, a tab and the value; a newline in a string
// is kept as a space.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);
        static string path;

        /// <summary>All that is saved, by key.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values;

        /// <summary>Uses the file at path from now on, reading what it holds.</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t', 3);
                if (parts.Length == 3)
                    values[parts[1]] = parts[0] == "I" ? int.Parse(parts[2]) : parts[2];
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value.Replace('\n', ' '));

        static void Set(string key, object value)
        {
            values[key] = value;
            if (path == null)
                return;
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add((kv.Value is int ? "I" : "S") + "\t" + kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }
    }
}
