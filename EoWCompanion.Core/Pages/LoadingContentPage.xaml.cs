/*
 * Keeps the loading page's content clear of device-reported screen margins. The margins are
 * applied each time the page appears, and again whenever the device info service raises a margin
 * change while the page is showing.
 */
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class LoadingContentPage : MvxContentPage<LoadingContentViewModel>
    {
        readonly IDeviceInfoService _deviceInfo;

        public LoadingContentPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The handler is added here and removed on disappearing, so a hidden page ignores
            // margin changes.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            // This apply picks up any margins that changed while the page was unsubscribed.
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        void OnDeviceMarginsChanged(object sender, EventArgs e) => UpdateSafeAreaMargins();

        void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();

            // Margins are read on the calling thread, but the view changes are made on the main
            // thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ScrollView.Margin = new Xamarin.Forms.Thickness(0, deviceMargins.Top, 0, 0);
                // Side margins add to a 10-unit base, so a left margin of 20 gives 30.
                ContentStack.Margin = new Xamarin.Forms.Thickness(10 + deviceMargins.Left, 5, 10 + deviceMargins.Right, deviceMargins.Bottom);
                ScrollView.ScrollToAsync(0, 0, false);
            });
        }
    }
}
