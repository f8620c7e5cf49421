/*
 * Contract mapping a device ID string to a unique ID string.
 */
namespace VelreRex
{
	public interface ICredentialService
	{
		string GetUniqueID (string deviceId);
	}
}
