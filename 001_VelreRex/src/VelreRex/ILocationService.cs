/*
 * Platform hooks taking a culture name and a user image path.
 */
namespace VelreRex
{
    public interface ILocationService
    {
        void SetLanguage(string culture);
        void SetUserImage(string path);
    }
}
