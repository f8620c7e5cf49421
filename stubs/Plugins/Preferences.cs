// Stand-in for Xamarin.Essentials' Preferences: the values are kept in Plugin.Settings' stand-in file in the data folder.
using Plugin.Settings;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        public static string Get(string key, string defaultValue) => CrossSettings.Current.GetValueOrDefault(key, defaultValue);

        public static void Set(string key, string value) => CrossSettings.Current.AddOrUpdateValue(key, value);

        public static bool Get(string key, bool defaultValue) => bool.Parse(CrossSettings.Current.GetValueOrDefault(key, defaultValue.ToString()));
    }
}
