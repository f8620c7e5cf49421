/*
 * Posts an accepted flag to ai_accept_eula through ServerRequest.Send, so the URL carries the
 * user's number and token.
 */
using System.Threading.Tasks;

namespace VelreRex.API
{
    public static class EULEOHelper
    {
        public static async Task accept_eula_to_show_riders()
        {
            await ServerRequest.Send("ai_accept_eula", new { accepted = true });
        }
    }
}
