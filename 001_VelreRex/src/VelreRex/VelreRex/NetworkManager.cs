/*
 * Gathers the app's server calls behind one shared instance: a connectivity check through the
 * Connectivity plugin, and requests through ServerRequest.Send whose JSON answers are read with
 * Newtonsoft. The calls that return a result object keep the HTTP success flag in IsSuccessful
 * next to whatever fields the body held, so callers can show the server's message even when a call
 * fails. ContactInviteActions uses the contact calls and changes its local database only when
 * IsSuccessful is true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using VelreRex.API;

namespace VelreRex
{
    public class NetworkManager
    {
        /// <summary>
        /// The class holds no other state, so every call goes straight through to ServerRequest or
        /// the plugin.
        /// </summary>
        public static NetworkManager Instance { get; } = new NetworkManager();

        public bool IsNetworkConnected()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public async Task<CancelStatus> GetCancelStatus(string assessment_id)
        {
            var response = await ServerRequest.Send("ai_get_cancel_status", null, assessment_id);
            // A body that deserializes to null, such as an empty one, gives a fresh CancelStatus.
            // IsSuccessful always comes from the HTTP status, not from the body.
            var status = JsonConvert.DeserializeObject<CancelStatus>(await response.Content.ReadAsStringAsync()) ?? new CancelStatus();
            status.IsSuccessful = response.IsSuccessStatusCode;
            return status;
        }

        public async Task<int> MoveAllContacts(bool is_skipped)
        {
            var response = await ServerRequest.Send("ai_move_all_contacts", new { is_skipped });
            // Gives 1 for a success status and 0 for anything else; the body is never read.
            return response.IsSuccessStatusCode ? 1 : 0;
        }

        // The signed-in user's contacts as the server keeps them, with their invitation state.
        public async Task<List<UserContacts>> GetUserContacts()
        {
            var response = await ServerRequest.Send("ai_get_contacts");
            if (!response.IsSuccessStatusCode)
                return new List<UserContacts>();
            // Each array element becomes a contact. Given_name is the text before the first space,
            // so "Ana Maria Cruz" gives "Ana". MobileNumber is the first phone number, and
            // PhoneNumbersText joins them all, so ["111","222"] gives "111,222". IsInvited is true
            // for any status other than NotInvited. A missing name or phone_numbers field throws.
            return JArray.Parse(await response.Content.ReadAsStringAsync()).Select(c => new UserContacts
            {
                Contact_id = (int)c["contact_id"],
                ContactName = (string)c["name"],
                Given_name = ((string)c["name"]).Split(' ')[0],
                MobileNumber = c["phone_numbers"].Values<string>().FirstOrDefault(),
                PhoneNumbersText = string.Join(",", c["phone_numbers"].Values<string>()),
                IsSkipped = (bool)c["is_skipped"],
                IsInvited = (int)c["status"] != (int)Contact_Invitation_Status.NotInvited,
                ContactInvitationStatus = (Contact_Invitation_Status)(int)c["status"],
                InvitationCount = (int)c["retry_count"]
            }).ToList();
        }

        public Task<ContactResult> DeleteRejectedContact(int contact_id)
        {
            return ContactRequest("ai_delete_rejected_contact", new { contact_id });
        }

        public Task<ContactResult> ChangeRemoteContactStatus(CommunicationStatus request)
        {
            return ContactRequest("ai_change_contact_status", request);
        }

        /// <summary>
        /// Shared by both contact calls. It posts body to route, parses a ContactResult, using an
        /// empty one when the body gives null, and sets IsSuccessful from the HTTP status.
        /// </summary>
        async Task<ContactResult> ContactRequest(string route, object body)
        {
            var response = await ServerRequest.Send(route, body);
            var result = JsonConvert.DeserializeObject<ContactResult>(await response.Content.ReadAsStringAsync()) ?? new ContactResult();
            result.IsSuccessful = response.IsSuccessStatusCode;
            return result;
        }
    }
}
