using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using VelreRex.API;

namespace VelreRex
{
    public class NetworkManager
    {
        public static NetworkManager Instance { get; } = new NetworkManager();

        public bool IsNetworkConnected()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        public async Task<CancelStatus> GetCancelStatus(string assessment_id)
        {
            var response = await ServerRequest.Send("ai_get_cancel_status", null, assessment_id);
            var status = JsonConvert.DeserializeObject<CancelStatus>(await response.Content.ReadAsStringAsync()) ?? new CancelStatus();
            status.IsSuccessful = response.IsSuccessStatusCode;
            return status;
        }

        public async Task<int> MoveAllContacts(bool is_skipped)
        {
            var response = await ServerRequest.Send("ai_move_all_contacts", new { is_skipped });
            return response.IsSuccessStatusCode ? 1 : 0;
        }

        public Task<ContactResult> DeleteRejectedContact(int contact_id)
        {
            return ContactRequest("ai_delete_rejected_contact", new { contact_id });
        }

        public Task<ContactResult> ChangeRemoteContactStatus(CommunicationStatus request)
        {
            return ContactRequest("ai_change_contact_status", request);
        }

        async Task<ContactResult> ContactRequest(string route, object body)
        {
            var response = await ServerRequest.Send(route, body);
            var result = JsonConvert.DeserializeObject<ContactResult>(await response.Content.ReadAsStringAsync());
            result.IsSuccessful = response.IsSuccessStatusCode;
            return result;
        }
    }
}
