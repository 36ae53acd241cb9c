// CoreService's part beside CoreService.cs: its registration and the interstitial ad, shown once loaded.
using System;

using MarcTron.Plugin;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.CoreService))]

namespace EoWCompanion.Droid.DependencyServices
{
    public partial class CoreService
    {
        /// <summary>
        /// Unsubscribes before showing, so one load shows one ad. Each ShowInterstitialAd call
        /// subscribes again.
        /// </summary>
        private void OnInterstitialLoaded(object sender, EventArgs e)
        {
            CrossMTAdmob.Current.OnInterstitialLoaded -= OnInterstitialLoaded;
            CrossMTAdmob.Current.ShowInterstitial();
        }
    }
}
