using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelreRex.Tests
{
    // The run's LeoServer (in-process, on a free loopback port) and the head's start-up, as the program starts them.
    public static class TestApp
    {
        /// <summary>
        /// This runs once per test process, before any member is used. The data directory and
        /// server address must be set before Host.Startup.Init reads them.
        /// </summary>
        static TestApp()
        {
            Environment.SetEnvironmentVariable("VELREREX_DATA", Directory.CreateTempSubdirectory("velrerex").FullName);
            NewServer();
            Host.Startup.Init();
        }

        // A LeoServer holding data.json's state as it ships, made the app's server.
        public static void NewServer()
        {
            // Port 0 lets the system choose a free loopback port. The listener is stopped so that
            // LeoServer can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            Environment.SetEnvironmentVariable("VELREREX_SERVER", server);
            LeoServer.Server.Start(server);
        }

        // Starts the app as Program.Main does, on the given platform.
        public static App Start(string platform = "Android")
        {
            // The platform is set before the App is constructed, so start-up sees it.
            Device.RuntimePlatform = platform;
            return UiLoop.Run(() => new App());
        }

        // Logs in from the start's MarketingPage through LoginPage; returns what the screen printed.
        public static string LogIn(string mobile, string password)
        {
            return Do("", "tap Log In", "type username " + mobile, "type password " + password, "tap Log In");
        }

        // Runs console-screen commands, answering dialogs from the given lines; returns what the screen printed.
        public static string Do(string answers, params string[] commands)
        {
            var output = new StringWriter();
            // Console is process-wide, which is why test parallelization is disabled. Each call
            // captures only its own output.
            Console.SetOut(output);
            // An empty answers string makes every dialog read hit end of input.
            Console.SetIn(new StringReader(answers));
            foreach (var command in commands)
                ConsoleScreen.Execute(command);
            return output.ToString();
        }
    }
}
