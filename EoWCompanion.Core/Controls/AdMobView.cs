using System;
using EoWCompanion.Core.Resources;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// The banner ad at the bottom of a page. No ad network is reached here, so no ad ever loads:
    /// the banner keeps its height and its loading message (which the pages show in a label behind it).
    /// </summary>
    public class AdMobView : View, IDisposable
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdMobView));
        public static readonly BindableProperty LoadingMessageProperty = BindableProperty.Create(nameof(LoadingMessage), typeof(string), typeof(AdMobView));

        public AdMobView()
        {
            // The banner's 50 units are reserved from the start, so the page keeps the same layout
            // while only the loading message shows.
            HeightRequest = 50;
            // Each banner starts with the localized message; a setter or binding may replace it.
            LoadingMessage = AppResources.LoadingAds_Text;
        }

        public string AdUnitId { get => (string)GetValue(AdUnitIdProperty); set => SetValue(AdUnitIdProperty, value); }
        public string LoadingMessage { get => (string)GetValue(LoadingMessageProperty); set => SetValue(LoadingMessageProperty, value); }

        public void Dispose()
        {
            // No ad was loaded: nothing to release.
        }
    }
}
