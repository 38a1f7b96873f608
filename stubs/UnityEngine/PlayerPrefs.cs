// Stand-in for the Unity engine's UnityEngine.PlayerPrefs: typed int/string preferences kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a JSON object file (ints as numbers, strings as strings), so a later start of the
    /// program sees earlier saves. The file is PLAYERPREFS_PATH, or playerprefs.json in the working
    /// folder; it is read on first use and rewritten on every change. As in Unity, values keep their
    /// kind: GetInt on a string key, or GetString on an int key, gives the default.
    /// </summary>
    public sealed class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string filePath;

        PlayerPrefs() { }

        /// <summary>
        /// The file in use. Setting it loads the preferences from that file (a missing file gives
        /// none); setting null goes back to PLAYERPREFS_PATH or the default.
        /// </summary>
        public static string path
        {
            get { lock (gate) { Load(); return filePath; } }
            set { lock (gate) { values = null; filePath = value == null ? null : Path.GetFullPath(value); Load(); } }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (gate) { Load(); return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key, string defaultValue)
        {
            lock (gate) { Load(); return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void DeleteKey(string key)
        {
            lock (gate) { Load(); if (values.Remove(key)) Write(); }
        }

        /// <summary>Every change is already on disk; this writes the file once more.</summary>
        public static void Save()
        {
            lock (gate) { Load(); Write(); }
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (gate) { Load(); values[key] = value; Write(); }
        }

        static void Load()
        {
            if (values != null) return;
            if (filePath == null)
            {
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                filePath = Path.GetFullPath(string.IsNullOrEmpty(env) ? "playerprefs.json" : env);
            }
            values = new Dictionary<string, object>();
            if (!File.Exists(filePath)) return;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(filePath)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        if (p.Value.ValueKind == JsonValueKind.String) values[p.Name] = p.Value.GetString();
                        else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out int i)) values[p.Name] = i;
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is IOException)
            {
                Console.Error.WriteLine("PlayerPrefs: could not read " + filePath + " (" + e.Message + "); starting empty");
            }
        }

        // Written to a temporary file first, then moved over the old one, so a crash never leaves half a file.
        static void Write()
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string temp = filePath + ".tmp";
            using (FileStream stream = File.Create(temp))
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in values)
                {
                    if (kv.Value is int i) writer.WriteNumber(kv.Key, i);
                    else writer.WriteString(kv.Key, (string)kv.Value);
                }
                writer.WriteEndObject();
            }
            File.Move(temp, filePath, true);
        }
    }
}
