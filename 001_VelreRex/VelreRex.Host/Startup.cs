/*
 * Prepares the host process: starts Forms, then reads the platform name and data folder from
 * environment variables, falling back to Android and a VelreRex folder under local application
 * data.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace VelreRex.Host
{
    public static class Startup
    {
        /// <summary>
        /// Null until Init runs; Path.Combine callers would throw before then.
        /// </summary>
        public static string DataFolder { get; private set; }

        public static void Init()
        {
            Forms.Init();
            Device.RuntimePlatform = Environment.GetEnvironmentVariable("VELREREX_PLATFORM") ?? Device.Android;
            DataFolder = Environment.GetEnvironmentVariable("VELREREX_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelreRex");
            Directory.CreateDirectory(DataFolder);
        }
    }
}
