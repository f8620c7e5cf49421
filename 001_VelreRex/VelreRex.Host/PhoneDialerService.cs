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
