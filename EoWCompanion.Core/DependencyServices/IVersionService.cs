/*
 * Declares platform queries for in-app purchase support and the app and OS version texts.
 */
namespace EoWCompanion.Core.DependencyServices
{
    public interface IVersionService
    {
        bool CanUseInAppPurchases();

        string GetAppVersion();

        string GetOSVersion();
    }
}
