/*
 * IsReachable blocks on a GET to ServerUrl: any HTTP reply, even an error status, gives true, and
 * a faulted request gives false.
 */
using System;

namespace VelreRex
{
    public class WebService
    {
        public static WebService Instance { get; } = new WebService();

        public bool IsReachable
        {
            get
            {
                try
                {
                    API.ServerRequest.client.GetAsync(GlobalConstants.ServerUrl).Wait();
                    return true;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }
    }
}
