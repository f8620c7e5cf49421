// Stand-in for the platform's language and navigation-drawer picture (a device): prints them to the console screen.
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
