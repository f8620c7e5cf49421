/*
 * Local database helpers: replaces the stored plan list, reads the profile row, records email
 * confirmation as a setting and pops journey messages one at a time, all synchronously, with a
 * completed Task where one is returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;

namespace VelreRex.API
{
    public static class LeoDB
    {
        public static Task availablePlans(string json)
        {
            // Deleting first leaves the table holding exactly the plans in json; "[]" empties it.
            App.Database.DeleteAll<AvailablePlan>();
            App.Database.InsertAll(JsonConvert.DeserializeObject<List<AvailablePlan>>(json));
            return Task.CompletedTask;
        }

        public static Task<UserInfo> getProfileInfo()
        {
            return Task.FromResult(App.Database.Table<UserInfo>().FirstOrDefault());
        }

        public static Task saveEmailConfirmation(bool confirmed)
        {
            // Key is the primary key, so one email_confirmed row remains, holding "True" or
            // "False".
            App.Database.InsertOrReplace(new Setting { Key = "email_confirmed", Value = confirmed.ToString() });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads then deletes the first row, so each message is returned once; null when none
        /// remain.
        /// </summary>
        public static JourneyMessage getJourneyMessages()
        {
            var message = App.Database.Table<JourneyMessage>().FirstOrDefault();
            if (message != null)
                App.Database.Delete(message);
            return message;
        }
    }
}
