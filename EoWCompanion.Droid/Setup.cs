using EoWCompanion.Core;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Services;

using MvvmCross.Forms.Platforms.Android.Core;
using MvvmCross.IoC;

using Xamarin.Forms;

namespace EoWCompanion.Droid
{
    public class Setup : MvxFormsAndroidSetup<MvxApp, FormsApp>
    {
        // The platform services the app resolves from the container that MvxApp doesn't register itself.
        protected override void InitializePlatformServices(IMvxIoCProvider ioc)
        {
            base.InitializePlatformServices(ioc);
            // Each comes from Forms' DependencyService as one instance, so the container hands out
            // the same objects.
            ioc.RegisterSingleton(DependencyService.Get<ILocalizeService>());
            ioc.RegisterSingleton(DependencyService.Get<IDeviceInfoService>());
        }
    }
}
