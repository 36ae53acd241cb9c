// The app's and the phone's versions, and whether the store's in-app purchases can be used here.
using EoWCompanion.Core.DependencyServices;

using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.VersionService))]

namespace EoWCompanion.Droid.DependencyServices
{
    public class VersionService : IVersionService
    {
        public bool CanUseInAppPurchases()
        {
            // ICoreService is resolved on each call; the answer is its IAP feature check.
            return Xamarin.Forms.DependencyService.Get<ICoreService>().IsFeatureAvailable(Feature.IAP);
        }

        public string GetAppVersion()
        {
            return AppInfo.VersionString;
        }

        public string GetOSVersion()
        {
            // The user-visible release string, not the API level.
            return Android.OS.Build.VERSION.Release;
        }
    }
}
