/*
 * Calls Startup.Init before the App factory goes to the UI loop, then runs the console screen.
 */
using Xamarin.Forms;

namespace VelreRex.Host
{
    public static class Program
    {
        public static void Main()
        {
            Startup.Init();
            UiLoop.Run(() => new App());
            ConsoleScreen.Run();
        }
    }
}
