/*
 * Passes a path, with every leading slash removed, to ServerRequest.Open as a ResponseStatus.
 */
using System.Threading.Tasks;
using Models;
using VelreRex.API;

namespace VelreRex
{
    public static class HandleRequest
    {
        public static Task<ResponseStatus> Get(string path)
        {
            return ServerRequest.Open<ResponseStatus>(path.TrimStart('/'));
        }
    }
}
