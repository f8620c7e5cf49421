/*
 * Typed wrappers over the server routes. Most go through ServerRequest.Get and parse the reply,
 * with an id appended for journey lookups; login and marketing use Open, since no token exists
 * yet. Login and profile calls also write the local database: a login that returns a token stores
 * it and replaces the user row with one holding only the mobile number, and the profile call
 * replaces that row with the full profile.
 */
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace VelreRex.API
{
    public static class webServices
    {
        public static async Task<object> getProductAsync()
        {
            return await ServerRequest.Get<LEOProducts>("ai_get_products");
        }

        public static Task<LEORiders> getRidersList()
        {
            return ServerRequest.Get<LEORiders>("ai_get_riders");
        }

        public static Task<LEOJourney> getJourneyInfo(int pgid)
        {
            return ServerRequest.Get<LEOJourney>("ai_get_journey_info", pgid.ToString());
        }

        public static Task<MyTeamJourney> getTeamJourneyInfo(string pgid)
        {
            return ServerRequest.Get<MyTeamJourney>("ai_get_team_journey", pgid);
        }

        public static async Task postDeviceInfo()
        {
            await ServerRequest.Send("ai_post_device_info", new { device_id = CrossDeviceInfo.Current.Id, platform = Device.RuntimePlatform });
        }

        public static async Task<UserInfo> getUserProfile()
        {
            var response = await ServerRequest.Send("ai_profile");
            // On a failed status the stored user row and App.UserCache stay as they were, and null
            // is returned.
            if (!response.IsSuccessStatusCode)
                return null;
            var user = JsonConvert.DeserializeObject<UserInfo>(await response.Content.ReadAsStringAsync());
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(user);
            App.UserCache = user;
            return user;
        }

        public static Task<api.Marketing> getMarketing()
        {
            return ServerRequest.Open<api.Marketing>("ai_get_marketing");
        }

        public static async Task<LEOResponse> postLoginRequest(UserInfo user)
        {
            var response = await ServerRequest.Open<LEOResponse>("ai_login", user);
            // A reply with a token is stored both in the Setting table, where Send reads it, and
            // in Preferences.
            if (response.access_token != null)
            {
                App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = response.access_token });
                Preferences.Set("token", response.access_token);
                App.Database.DeleteAll<UserInfo>();
                // The login user name becomes MobileNumber, which Send puts in every later URL.
                App.Database.Insert(new UserInfo { MobileNumber = user.UserName });
            }
            return response;
        }

        public static async Task<LEOResponse> postEmailVerification(string code)
        {
            var response = await ServerRequest.Send("ai_email_verification", new { code });
            return JsonConvert.DeserializeObject<LEOResponse>(await response.Content.ReadAsStringAsync());
        }

        public static Task<LEOResponse> resendEmailRequest()
        {
            return ServerRequest.Get<LEOResponse>("ai_resend_email");
        }
    }
}
