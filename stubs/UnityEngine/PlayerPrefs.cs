// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in memory and saved to the file named by the environment variable PLAYERPREFS; not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// In memory. When PLAYERPREFS is set, the file is read at first use and Save() writes it: one line a key,
    /// "TYPE&lt;tab&gt;KEY&lt;tab&gt;VALUE" with TYPE i, f or s, and \\, \t, \n escaped in keys and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        private static bool s_loaded;

        private static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? null : p;
            }
        }

        internal static void ResetMemory()
        {
            s_values.Clear();
            s_loaded = false;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (!s_loaded)
                {
                    s_loaded = true;
                    string path = FilePath;
                    if (path != null && File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            switch (parts[0])
                            {
                                case "i":
                                    s_values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                                    break;
                                case "f":
                                    s_values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                                    break;
                                case "s":
                                    s_values[key] = Unescape(parts[2]);
                                    break;
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        /// <summary>Writes the file named by PLAYERPREFS (sorted by key), when it is set.</summary>
        public static void Save()
        {
            string path = FilePath;
            if (path == null)
            {
                // Unity also writes PlayerPrefs to disk by itself when the application quits and
                // always keeps them between runs; in this stub the file is written only by this
                // method, and only when PLAYERPREFS is set.
                return;
            }
            List<string> keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder();
            foreach (string key in keys)
            {
                object v = s_values[key];
                if (v is int)
                {
                    sb.Append("i\t").Append(Escape(key)).Append('\t').Append(((int)v).ToString(CultureInfo.InvariantCulture));
                }
                else if (v is float)
                {
                    sb.Append("f\t").Append(Escape(key)).Append('\t').Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append("s\t").Append(Escape(key)).Append('\t').Append(Escape((string)v));
                }
                sb.Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
