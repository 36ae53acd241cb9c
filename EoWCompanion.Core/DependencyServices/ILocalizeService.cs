/*
 * Contract for setting and reading the current culture as CultureInfo.
 */
namespace EoWCompanion.Core.DependencyServices
{
    public interface ILocalizeService
    {
        void SetLocale(System.Globalization.CultureInfo cultureInfo);
        System.Globalization.CultureInfo GetCurrentCultureInfo();
    }
}
