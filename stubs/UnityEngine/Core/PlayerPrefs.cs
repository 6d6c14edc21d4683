// Stands in for the Unity engine: PlayerPrefs, settings kept in a JSON file so that they outlive a run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Each key holds one int or float. Every change is written to FilePath at once.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        }

        static string _filePath;
        static Store _store;

        /// <summary>
        /// The file the values live in: the PLAYERPREFS_PATH environment variable if set, else
        /// PlayerPrefs.json in Application.persistentDataPath. Setting it reloads.
        /// </summary>
        public static string FilePath
        {
            get
            {
                if (_filePath == null)
                {
                    _filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                    if (string.IsNullOrEmpty(_filePath))
                    {
                        _filePath = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                    }
                }
                return _filePath;
            }
            set
            {
                _filePath = value;
                _store = null;
            }
        }

        static Store Values
        {
            get
            {
                if (_store == null)
                {
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return _store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return Values.Floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Values.Ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Values.Floats[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key);
        }

        static void Remove(string key)
        {
            Values.Ints.Remove(key);
            Values.Floats.Remove(key);
        }

        public static void Save()
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
