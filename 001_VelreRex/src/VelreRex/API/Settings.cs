/*
 * Holds the marketing reply SplashPage fetches; null until that page appears.
 */
namespace VelreRex.api
{
    public static class Settings
    {
        public static Marketing marketing;
    }
}
