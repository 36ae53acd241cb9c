/*
 * Keeps the tabbed page's content grid inset by the device's left and right safe-area margins. The
 * device-info service is resolved once at construction. The page listens for margin changes only
 * while it is visible, and reapplies the margins when it appears and on each change.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Plugin.InAppBilling;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
    public partial class InAppPurchasingTipPage : MvxContentPage<InAppPurchasingTipViewModel>
    {
        readonly IDeviceInfoService _deviceInfo;

        public InAppPurchasingTipPage()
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
            // Pairs with the subscription in OnAppearing, so a hidden page stops updating and the
            // service's event no longer holds a reference to it.
            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        void OnDeviceMarginsChanged(object sender, EventArgs e) => UpdateSafeAreaMargins();

        void UpdateSafeAreaMargins()
        {
            // Set Design Margins
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            // Margins are read on the calling thread, then applied on the main thread whichever
            // thread raised the change.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // For example, a left inset of 44 and a right inset of 0 give a margin of
                // 54,15,10,15, while top and bottom stay fixed at 15.
                ContentGrid.Margin = new Thickness(10 + deviceMargins.Left, 15, 10 + deviceMargins.Right, 15);
            });
        }
    }
}
