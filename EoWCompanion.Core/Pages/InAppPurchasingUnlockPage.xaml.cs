/*
 * Keeps this tab's content stack clear of the device's safe-area insets. The device-info service
 * is resolved once at construction; while the page is visible, it listens for margin changes and
 * reapplies the margins on each change and on each appearance.
 */
using EoWCompanion.Core.Services;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppPurchasingUnlockPage : MvxContentPage<ViewModels.InAppPurchasingUnlockViewModel>
    {
        readonly IDeviceInfoService _deviceInfo;

        public InAppPurchasingUnlockPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Pairs with the subscription in OnAppearing, so repeated appearances don't stack
            // duplicate handlers.
            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Example: insets Left 0, Right 0, Bottom 34 give margins (10, 15, 10, 49); the
                // top stays 15 regardless.
                ContentStack.Margin = new Thickness(10 + margins.Left, 15, 10 + margins.Right, 15 + margins.Bottom);
            });
        }
    }
}
