/*
 * Contract for reading, looking up by language code, and setting the current CultureInfo; declared
 * in the global namespace, unlike its neighbors.
 */
using System.Globalization;

public interface ILocalize
{
    System.Globalization.CultureInfo GetCurrentCultureInfo();

    System.Globalization.CultureInfo GetCultureInfoByLangCode(string Code);

    void SetLocale(System.Globalization.CultureInfo ci);
}
