using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;

namespace VelreRex.API
{
    public static class ServerRequest
    {
        static readonly HttpClient client = new HttpClient();

        public static Task<HttpResponseMessage> Send(string route, object body = null, string id = null)
        {
            var user = App.Database.Table<UserInfo>().FirstOrDefault();
            var token = App.Database.Table<Setting>().FirstOrDefault(s => s.Key == "access_token");
            var url = GlobalConstants.ServerUrl + route + "/" + user?.MobileNumber + "/" + token?.Value + (id == null ? "" : "/" + id);
            if (body == null)
                return client.GetAsync(url);
            return client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
        }

        public static async Task<T> Get<T>(string route, string id = null)
        {
            var response = await Send(route, null, id);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        // The calls made before a user is signed in: the route alone.
        public static async Task<T> Open<T>(string route, object body = null)
        {
            var url = GlobalConstants.ServerUrl + route;
            var response = body == null ? await client.GetAsync(url) : await client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
