// Stand-in for the phone's progress HUD and toasts (a device): prints them to the console screen.
using System;
using Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.Hud))]
namespace VelreRex.Host
{
    public class Hud : IHud
    {
        public void Show() => Console.WriteLine("[hud] ...");

        public void Show(string message) => Console.WriteLine("[hud] " + message);

        public void Show(string title, string message, MaskType maskType) => Console.WriteLine("[hud] " + message);

        public void ShowToast(string message) => Console.WriteLine("[toast] " + message);

        public void Dismiss() { }
    }
}
