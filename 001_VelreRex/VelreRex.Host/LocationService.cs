using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.LocationService))]
namespace VelreRex.Host
{
    public class LocationService : ILocationService
    {
        public void SetLanguage(string culture) => Console.WriteLine("[platform] language " + culture);

        public void SetUserImage(string path) => Console.WriteLine("[platform] user image " + path);
    }
}
