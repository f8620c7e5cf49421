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
    }
}
