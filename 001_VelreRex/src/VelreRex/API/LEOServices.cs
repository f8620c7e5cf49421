/*
 * Calls user-specific server routes through ServerRequest and keeps the last HTTP status in a
 * shared static field. Every call goes through Get, which overwrites status_code, so after
 * overlapping calls it holds whichever finished last; read it right after awaiting the call you
 * care about. Some methods return the raw JSON text, others parse it into a list of strings, and
 * the referrals call keeps only the reply's Message in error_referrals.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;

namespace VelreRex.API
{
    public static class LEOServices
    {
        /// <summary>
        /// Set before the body is read, so it changes even when parsing that body later throws.
        /// </summary>
        public static int status_code;
        public static string error_referrals;

        static async Task<string> Get(string route)
        {
            var response = await ServerRequest.Send(route);
            status_code = (int)response.StatusCode;
            return await response.Content.ReadAsStringAsync();
        }

        public static Task refreshProducts()
        {
            return Get("ai_get_products");
        }

        public static Task<string> availablePlans()
        {
            return Get("ai_available_plans");
        }

        public static async Task lifeJourneyDetailWithReferrals()
        {
            error_referrals = JsonConvert.DeserializeObject<ResponseStatus>(await Get("ai_life_journey_detail_with_referrals")).Message;
        }

        public static Task<string> getAvailableRidersClaims()
        {
            return Get("ai_get_available_riders_claims");
        }

        public static Task<string> getClaimStatus()
        {
            return Get("ai_get_claim_status");
        }

        public static async Task<List<string>> getNotifications()
        {
            return JsonConvert.DeserializeObject<List<string>>(await Get("ai_get_notifications"));
        }

        public static async Task<List<string>> getUserNotifications()
        {
            return JsonConvert.DeserializeObject<List<string>>(await Get("ai_get_user_notifications"));
        }
    }
}
