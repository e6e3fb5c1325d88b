// Stand-in for the Windows registry (HKCU): keys of named values in one JSON file, saved on each write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Stubs
{
    public static class Registry
    {
        private static readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
        private static string _file;

        public static event Action<string> KeyChanged;

        public static void Load(string file)
        {
            _file = file;
            Keys.Clear();
            if (File.Exists(file))
            {
                foreach (var key in JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(File.ReadAllText(file)))
                {
                    Keys[key.Key] = new Dictionary<string, object>(key.Value, StringComparer.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>
        /// Unlike Microsoft.Win32.Registry.GetValue, this takes no root hive prefix and no default
        /// value; a missing key and a missing value name both give null.
        /// </summary>
        public static object GetValue(string key, string name)
        {
            return Keys.TryGetValue(key, out var values) && values.TryGetValue(name, out var value) ? value : null;
        }

        /// <summary>
        /// Unlike Registry.SetValue, a null value is stored rather than rejected.
        /// </summary>
        public static void SetValue(string key, string name, object value)
        {
            CreateSubKey(key);
            Keys[key][name] = value;
            Save();
            KeyChanged?.Invoke(key);
        }

        public static void CreateSubKey(string key)
        {
            if (!Keys.ContainsKey(key))
            {
                Keys[key] = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                Save();
            }
        }

        public static string[] GetSubKeyNames(string key)
        {
            string prefix = key + "\\";
            return Keys.Keys.Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(k => k.Substring(prefix.Length).Split('\\')[0])
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        public static string[] GetValueNames(string key)
        {
            return Keys.TryGetValue(key, out var values) ? values.Keys.ToArray() : new string[0];
        }

        private static void Save()
        {
            if (_file != null)
            {
                File.WriteAllText(_file, JsonConvert.SerializeObject(Keys, Formatting.Indented));
            }
        }
    }
}
