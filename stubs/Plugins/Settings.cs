// Stand-in for Plugin.Settings (Xam.Plugins.Settings): a key-value store kept in a file in the data folder (VELREREX_DATA).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static Settings Current { get; } = new Settings();
    }

    public class Settings
    {
        readonly string path = Path.Combine(Environment.GetEnvironmentVariable("VELREREX_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelreRex"), "settings.json");

        /// <summary>
        /// Values sit in one JSON file that is read again on every call, not in the platform
        /// preference store the plugin uses.
        /// </summary>
        Dictionary<string, string> Load() => File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        public string GetValueOrDefault(string key, string defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public bool AddOrUpdateValue(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
            return true;
        }
    }
}
