/*
 * Builds server URLs and sends them with one shared HttpClient. Signed-in calls go through Send,
 * which appends the stored user's mobile number, the stored access token and an optional id as
 * path segments; Open sends the bare route. A null body makes a GET, any other body is posted as
 * JSON.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Models;
using Newtonsoft.Json;

namespace VelreRex.API
{
    public static class ServerRequest
    {
        internal static readonly HttpClient client = new HttpClient();

        public static Task<HttpResponseMessage> Send(string route, object body = null, string id = null)
        {
            var user = App.Database.Table<UserInfo>().FirstOrDefault();
            var token = App.Database.Table<Setting>().FirstOrDefault(s => s.Key == "access_token");
            // For route ai_profile, number 12 and token t1 the URL ends "ai_profile/12/t1"; with
            // no user row or token the segments are empty, giving "ai_profile//", and an id of 7
            // appends "/7".
            return Request(GlobalConstants.ServerUrl + route + "/" + user?.MobileNumber + "/" + token?.Value + (id == null ? "" : "/" + id), body);
        }

        public static async Task<T> Get<T>(string route, string id = null)
        {
            var response = await Send(route, null, id);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        // The calls made before a user is signed in: the route alone.
        public static async Task<T> Open<T>(string route, object body = null)
        {
            var response = await Request(GlobalConstants.ServerUrl + route, body);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        static Task<HttpResponseMessage> Request(string url, object body)
        {
            if (body == null)
                return client.GetAsync(url);
            return client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
        }
    }
}
