// Stand-in for the Unity engine's PlayerPrefs: a small text file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_File;
        static bool s_Dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        /// <summary>
        /// In this stub prefs live in a tab-separated text file under
        /// Application.persistentDataPath, while Unity keeps them in platform storage, for example
        /// the registry on Windows. Whenever that path differs from s_File, this getter drops the
        /// loaded values, unsaved changes included, and loads the file in the new folder.
        /// </summary>
        static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (s_Values != null && file == s_File) return s_Values;
                s_File = file;
                s_Values = new Dictionary<string, object>();
                s_Dirty = false;
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[1]), value = Unescape(parts[2]);
                        if (parts[0] == "i") s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        else if (parts[0] == "f") s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        else s_Values[key] = value;
                    }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values[key ?? ""] = value;
            s_Dirty = true;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return key != null && Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return key != null && Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return key != null && Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (key != null && Values.Remove(key)) s_Dirty = true;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            s_Dirty = true;
        }

        public static void Save()
        {
            s_Dirty = true;
            Flush();
        }

        internal static void Flush()
        {
            if (!s_Dirty || s_Values == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, sb.ToString(), new UTF8Encoding(false));
            s_Dirty = false;
        }

        internal static void Reset()
        {
            s_Values = null;
            s_File = null;
            s_Dirty = false;
        }
    }
}
