/*
 * Lays out a modal sync page in portrait or landscape and pads its panels by the device's
 * safe-area insets. The page shows as a form sheet on iOS. Margins are set when the page is built
 * and each time it appears. While the page is visible, a margins-changed event from the resolved
 * device-info service also updates them. Each size allocation shows only the layout that fits the
 * current orientation.
 */
using System;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class CrossPlatformSyncPage : MvxContentPage<CrossPlatformSyncViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        public CrossPlatformSyncPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FormSheet);

            InitializeComponent();

            // Must follow InitializeComponent, because it sets margins on elements that the XAML
            // creates.
            UpdateSafeAreaMargins();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Subscribed only while visible and removed again in OnDisappearing, so the handler is
            // never added twice across appear cycles.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Equal width and height counts as portrait.
            if (width > height)
            {
                VerticalContent.IsVisible = false;
                HorizontalContent.IsVisible = true;
            }
            else
            {
                VerticalContent.IsVisible = true;
                HorizontalContent.IsVisible = false;
            }
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();

            // Insets are read on the calling thread, but margins are assigned on the main thread,
            // whichever thread raised the change.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var podcastHeaderMarginTop = deviceMargins.Top;
                // On iOS tablets the form sheet does not reach the screen edges, so the bottom,
                // left and right insets become 0. The top inset is always kept.
                var popupMarginBottom = Device.RuntimePlatform == "iOS" && Device.Idiom == TargetIdiom.Tablet ? 0 : deviceMargins.Bottom;
                var popupMarginLeft = Device.RuntimePlatform == "iOS" && Device.Idiom == TargetIdiom.Tablet ? 0 : deviceMargins.Left;
                var popupMarginRight = Device.RuntimePlatform == "iOS" && Device.Idiom == TargetIdiom.Tablet ? 0 : deviceMargins.Right;

                // For example, on an iPhone with Top=44, Bottom=34 and Left=Right=0, this gives a
                // margin of (10, 64, 10, 54).
                VerticalContentPanel.Margin = new Thickness(10.0 + popupMarginLeft, 20.0 + podcastHeaderMarginTop, 10.0 + popupMarginRight, 20.0 + popupMarginBottom);
                HorizontalImage.Margin = new Thickness(10.0 + popupMarginLeft, 10.0 + podcastHeaderMarginTop, 10.0, 10.0 + popupMarginBottom);
                HorizontalContentPanel.Margin = new Thickness(10.0, 10.0 + podcastHeaderMarginTop, 10.0 + popupMarginRight, 10.0 + popupMarginBottom);
                CloseButton.Margin = new Thickness(0.0, 10.0 + podcastHeaderMarginTop, 10.0 + popupMarginRight, 0.0);
            });
        }
    }
}
