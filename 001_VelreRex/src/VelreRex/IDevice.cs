/*
 * Contract reporting screen size as string key-value pairs, and whether the device is rooted.
 */
using System.Collections.Generic;
namespace VelreRex
{
    public interface IDevice
    {
        Dictionary<string, string> GetScreenSize();

        bool IsRooted();
    }
}
