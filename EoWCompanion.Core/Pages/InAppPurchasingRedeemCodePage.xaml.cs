/*
 * Keeps the redeem-code tab's content clear of the device's safe-area margins. While the page is
 * visible it listens for margin changes from the device-info service and reapplies them; leaving
 * the page stops listening.
 */
using System;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppPurchasingRedeemCodePage : MvxContentPage<InAppPurchasingRedeemCodeViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        public InAppPurchasingRedeemCodePage()
        {
            // Resolved once from the MvvmCross IoC container and kept for the page's lifetime.
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            InitializeComponent();
        }

        #region Layout Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Margins are applied right away because changes made while the page was hidden were
            // not received.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Pairs with OnAppearing so repeated visits don't stack handlers.
            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();

            // update UI always in main thread, since not sure if DeviceMarginsChanged is called from main thread
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // With a left inset of 44 and right of 0, this gives 54, 15, 10, 15; top and
                // bottom stay 15.
                ContentLayout.Margin = new Thickness(10 + margins.Left, 15, 10 + margins.Right, 15);
            });
        }
        #endregion InAppPurchasingRedeemCodePage
    }
}
