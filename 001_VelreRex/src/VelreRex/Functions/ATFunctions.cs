/*
 * Posts a notification string as JSON to ai_update_notification through Send, so the URL carries
 * the user and token.
 */
using System.Threading.Tasks;
using VelreRex.API;

namespace VelreRex.Functions
{
    public static class ATFunctions
    {
        public static async Task updateNotification(string notification)
        {
            await ServerRequest.Send("ai_update_notification", new { notification });
        }
    }
}
