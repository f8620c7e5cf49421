using System;
using System.Net.Http;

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
                    using (var client = new HttpClient())
                        client.GetAsync(GlobalConstants.ServerUrl).Wait();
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
