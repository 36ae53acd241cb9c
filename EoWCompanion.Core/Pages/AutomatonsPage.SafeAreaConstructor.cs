/*
 * Sizes and spaces the page's list, ad banner and checklist summary around the iOS safe area
 * insets, reading the app settings to decide which parts are shown. One margin routine is built in
 * the constructor, queued once on the main thread, and queued again each time the safe area insets
 * property changes, so the layout follows later inset values.
 */
using EoWCompanion.Core.Controls;
using System;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class AutomatonPage : MvxContentPage<AutomatonsViewModel>, IDisposable
    {
        public AutomatonPage()
        {
            __InitComponentRuntime();

            IAppSettings appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
            // Settings and insets are read on every run, so each reapplication uses current values
            // rather than those at construction.
            Action applyMargins = () =>
            {
                var deviceMargins = On<iOS>().SafeAreaInsets();
                ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;

                // With ads shown, the banner takes the bottom inset and the list only takes the
                // side insets.
                if (!appSettings.RemoveAds)
                {
                    // Margins for adMob banner
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);

                    // Margins for device safe area
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    ProgressTextStack.Margin = new Thickness(0);
                }
                else
                {
                    // Ads removed: the banner area is collapsed to zero height and emptied.
                    AdMobView.Margin = new Thickness(0);
                    AdMobGrid.HeightRequest = 0;

                    AdMobGrid.Children.Clear();

                    if (ChecklistSummaryGrid.IsVisible)
                    {
                        // The visible summary is then the lowest element, so it takes the bottom
                        // inset instead of the banner.
                        ProgressTextStack.Margin = new Thickness(0, 0, 0, deviceMargins.Bottom);
                        DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);

                        DataListView.Footer = null;
                    }
                    else
                    {
                        ProgressTextStack.Margin = new Thickness(0);
                        DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);

                        // A non-null footer value is what makes the list build a footer from the
                        // template; with a bottom inset of 34, the transparent padder is 34 high,
                        // so the last rows can scroll clear of the unsafe area.
                        DataListView.Footer = "Placeholder";
                        DataListView.FooterTemplate = new DataTemplate(() =>
                        {
                            var padder = new Grid
                            {
                                HeightRequest = deviceMargins.Bottom,
                                BackgroundColor = Color.Transparent
                            };

                            return padder;
                        });
                    }
                }
            };

            // Every run is queued on the main thread, since it changes views.
            Device.BeginInvokeOnMainThread(applyMargins);
            PropertyChanged += (s, e) =>
            {
                // Reapplies margins whenever the iOS safe area insets change.
                if (e.PropertyName == Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SafeAreaInsetsProperty.PropertyName)
                    Device.BeginInvokeOnMainThread(applyMargins);
            };
        }
    }
}
