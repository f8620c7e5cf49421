using System.Net.Http;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;

namespace VelreRex
{
    public static class HandleRequest
    {
        static readonly HttpClient client = new HttpClient();

        public static async Task<ResponseStatus> Get(string path)
        {
            var response = await client.GetAsync(GlobalConstants.ServerUrl + path.TrimStart('/'));
            return JsonConvert.DeserializeObject<ResponseStatus>(await response.Content.ReadAsStringAsync());
        }
    }
}
