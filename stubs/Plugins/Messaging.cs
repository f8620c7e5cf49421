// Stand-in for Plugin.Messaging (Xam.Plugins.Messaging): the phone's dialer and SMS are a device, so they print to the console screen.
using System;

namespace Plugin.Messaging
{
    public static class CrossMessaging
    {
        public static Messaging Current { get; } = new Messaging();
    }

    public class Messaging
    {
        public PhoneDialer PhoneDialer { get; } = new PhoneDialer();
        public SmsMessenger SmsMessenger { get; } = new SmsMessenger();
    }

    public class PhoneDialer
    {
        public bool CanMakePhoneCall => true;
        public void MakePhoneCall(string number) => Console.WriteLine("[phone] call " + number);
    }

    public class SmsMessenger
    {
        public bool CanSendSms => true;
        public void SendSms(string recipient, string message) => Console.WriteLine("[sms] " + recipient + ": " + message);
    }
}
