/*
 * Hands culture work to .NET: the current culture is the process UI culture, a language code
 * builds a new CultureInfo, and setting a locale changes the default culture and UI culture for
 * threads.
 */
using System.Globalization;
using Xamarin.Forms;

[assembly: Dependency(typeof(VelreRex.Host.Localize))]
namespace VelreRex.Host
{
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

        public CultureInfo GetCultureInfoByLangCode(string Code) => new CultureInfo(Code);

        public void SetLocale(CultureInfo ci)
        {
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }
    }
}
