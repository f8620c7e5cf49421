// Stand-in for Plugin.DeviceInfo (Xam.Plugin.DeviceInfo): this machine's id.
using System;
using System.IO;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfo Current { get; } = new DeviceInfo();
    }

    public class DeviceInfo
    {
        /// <summary>
        /// The id is this machine's id or name, not the phone's device id that the plugin reports.
        /// </summary>
        public string Id { get; } = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }
}
