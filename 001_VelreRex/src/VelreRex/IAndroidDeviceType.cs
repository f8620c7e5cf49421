/*
 * Contract for a platform service returning an integer device type identifier.
 */
namespace VelreRex
{
    public interface IAndroidDeviceType
    {
      int GetDeviceTypeID();
    }
}
