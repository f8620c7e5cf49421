/*
 * Contract for resolving a base URL, a base path, and paths of images looked up by name.
 */
namespace VelreRex
{
	public interface IBaseUrl
	{
		string Get();

		string GetBasePath();

		bool isExistImage(string ImageName);

		string GetImagePathByName(string ImageName);
	}
}
