// Stand-in for the platform's native page (a device): prints the page asked for to the console screen.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.JavaPage))]
namespace VelreRex.Host
{
    public class JavaPage : IJavaPage
    {
        public Task<string> checkFunction(string page, object id, string data)
        {
            Console.WriteLine("[device page] " + id);
            return Task.FromResult<string>(null);
        }
    }
}
