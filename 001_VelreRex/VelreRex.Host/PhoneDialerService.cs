// Stand-in for the phone's dialer and SMS app (a device): prints them to the console screen.
using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.PhoneDialerService))]
namespace VelreRex.Host
{
    public class PhoneDialerService : IPhoneDialerService
    {
        public void OpenPhoneDialer(string number) => Console.WriteLine("[phone] dial " + number);

        public void OpenPhoneMessage(string number, string message) => Console.WriteLine("[sms] " + number + ": " + message);
    }
}
