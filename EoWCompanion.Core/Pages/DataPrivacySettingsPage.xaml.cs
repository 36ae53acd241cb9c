/*
 * Keeps a modal page's content clear of the device's safe-area insets. A device-info service
 * resolved from the MvvmCross container supplies the margins, and the page reapplies them on
 * appearing and on each change event while visible.
 */
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class DataPrivacySettingsPage : MvxContentPage<DataPrivacySettingsViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        public DataPrivacySettingsPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Subscribed only while visible and removed in OnDisappearing, so the service's event
            // holds no handler for a hidden page.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            //Set Device Insets
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            // Margins are read on the calling thread; only the view updates run on the main
            // thread.
            var margins = _deviceInfo.GetDeviceMargins();

            //Set Device Insets
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ScrollView.Margin = new Thickness(0, margins.Top, 0, 0);
                // The content keeps 10 units of side padding on top of each inset, so a left inset
                // of 20 gives a left margin of 30.
                ContentStack.Margin = new Thickness(10 + margins.Left,
                                                   5,
                                                   10 + margins.Right,
                                                   margins.Bottom);

                ScrollView.ScrollToAsync(0, 0, false);
            });
        }
    }
}
