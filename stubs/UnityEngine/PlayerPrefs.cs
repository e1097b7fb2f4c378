// Stand-in for UnityEngine.PlayerPrefs: typed key/value settings kept as JSON in persistentDataPath/PlayerPrefs.json (written on every change, so they survive a restart).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;

        /// <summary>
        /// Unity keeps prefs in the registry on Windows and in a plist on macOS; this stub uses one
        /// JSON file on every platform.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void OnDataPathChanged() { lock (s_Lock) { s_Values = null; s_LoadedFrom = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values != null && s_LoadedFrom == path) return s_Values;
                s_Values = new Dictionary<string, object>();
                s_LoadedFrom = path;
                try
                {
                    if (File.Exists(path))
                    {
                        using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
                        {
                            foreach (var p in doc.RootElement.EnumerateObject())
                            {
                                JsonElement e = p.Value;
                                string type = e.TryGetProperty("type", out var t) ? t.GetString() : "string";
                                if (!e.TryGetProperty("value", out var v)) continue;
                                if (type == "int") s_Values[p.Name] = v.GetInt32();
                                else if (type == "float") s_Values[p.Name] = v.GetSingle();
                                else s_Values[p.Name] = v.GetString() ?? "";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
                }
                return s_Values;
            }
        }

        static void Write()
        {
            string path = FilePath;
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (var kv in s_Values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int i) { w.WriteString("type", "int"); w.WriteNumber("value", i); }
                        else if (kv.Value is float f) { w.WriteString("type", "float"); w.WriteNumber("value", f); }
                        else { w.WriteString("type", "string"); w.WriteString("value", (string)kv.Value); }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                string tmp = path + ".tmp";
                File.WriteAllBytes(tmp, ms.ToArray());
                File.Move(tmp, path, true);
            }
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (s_Lock)
            {
                Values[key] = value;
                // The file is rewritten on every set, whereas Unity writes only at Save or when
                // the application quits.
                Write();
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock) return key != null && Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock) return key != null && Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                var unused = Values;
                Write();
            }
        }
    }
}
