/*
 * GeneralSettings persists through the Settings plugin under settings_key and reads as empty when
 * unset; LoadDataSyncContacts lives only in memory.
 */
using Models;
using Plugin.Settings;

namespace VelreRex.Helpers
{
    public static class Settings
    {
        public static string GeneralSettings
        {
            get { return CrossSettings.Current.GetValueOrDefault("settings_key", ""); }
            set { CrossSettings.Current.AddOrUpdateValue("settings_key", value); }
        }

        public static UserContacts LoadDataSyncContacts { get; set; }
    }
}
