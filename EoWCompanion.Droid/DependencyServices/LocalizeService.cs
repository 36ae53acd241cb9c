// The app's language: the culture its texts and formats follow; without a choice, the phone's language.
using System.Globalization;
using System.Threading;

using EoWCompanion.Core.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.LocalizeService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// Registered through the Xamarin.Forms dependency attribute above, so callers share whatever
    /// instance the DependencyService hands out.
    /// </summary>
    public class LocalizeService : ILocalizeService
    {
        /// <summary>
        /// Null until SetLocale runs, so GetCurrentCultureInfo falls back to the thread's current
        /// UI culture, which is the phone's language.
        /// </summary>
        private CultureInfo _culture;

        public void SetLocale(CultureInfo cultureInfo)
        {
            _culture = cultureInfo;
            // The default properties only affect threads created afterwards, so the running
            // thread's own cultures are set as well; otherwise the caller's thread would keep
            // formatting with the old culture.
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            return _culture ?? CultureInfo.CurrentUICulture;
        }
    }
}
