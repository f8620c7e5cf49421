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
