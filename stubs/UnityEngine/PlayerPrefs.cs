// Stand-in for the Unity engine: PlayerPrefs, kept in a text file (PlayerPrefs.txt in the working folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a file, one entry a line: type letter (i int, s string), tab, key, tab, value; backslash, tab, CR
    /// and LF in keys and values are escaped as \\, \t, \r, \n. Read on first use, written on every change
    /// and on Save. UseFile(path) (host-only) points it at another file.
    /// </summary>
    public class PlayerPrefs
    {
        private static string s_path;
        private static Dictionary<string, KeyValuePair<char, string>> s_values;

        /// <summary>Host-only: use this file from now on (its content is read on next use).</summary>
        public static void UseFile(string path)
        {
            s_path = path;
            s_values = null;
        }

        internal static void ForgetCache() => s_values = null;
        private static string FilePath => s_path ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        private static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (s_values is null)
                {
                    s_values = new Dictionary<string, KeyValuePair<char, string>>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3 && parts[0].Length == 1)
                            {
                                s_values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = new KeyValuePair<char, string>(type, value);
            Save();
        }

        private static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (Values.TryGetValue(key, out KeyValuePair<char, string> entry) && entry.Key == type)
            {
                value = entry.Value;
                return true;
            }
            return false;
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values)
            {
                sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue)
        {
            return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static string GetString(string key, string defaultValue) => TryGet(key, 's', out string v) ? v : defaultValue;
    }
}
