/*
 * Shows a modal page for exporting and importing data. It swaps between a portrait panel and a
 * landscape panel depending on the page's shape, and pads them by the device safe-area margins.
 * Margins come from a device-info service resolved at construction. They are applied once there,
 * again on each appearing, and whenever the service raises its change event while the page is
 * visible.
 */
using System;
using EoWCompanion.Core.Services;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;
using Xamarin.Essentials;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class ExportImportDataPage : MvxContentPage<ExportImportDataViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        public ExportImportDataPage()
        {
            // Resolved from the MvvmCross IoC container because the page is built with a
            // parameterless constructor.
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FormSheet);

            InitializeComponent();
            // This must follow InitializeComponent, because it sets margins on named elements that
            // InitializeComponent creates.
            UpdateSafeAreaMargins();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This is paired with the unsubscribe in OnDisappearing, so a hidden page stops
            // reacting to margin changes.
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

            // A page wider than tall uses the landscape layout. A square page counts as portrait,
            // so 400x400 shows VerticalContent.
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
            var margins = _deviceInfo.GetDeviceMargins();
            // The margins are read on the calling thread, but the views are changed on the UI
            // thread, whichever thread raised the event.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var top = margins.Top;
                // On an iOS tablet only the top inset is kept. For example, with top 20 and bottom
                // 34, VerticalContentPanel gets a top margin of 40 and a bottom margin of 20.
                var bottom = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Bottom;
                var left = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Left;
                var right = Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet ? 0 : margins.Right;
                VerticalContentPanel.Margin = new Thickness(10 + left, 20 + top, 10 + right, 20 + bottom);
                HorizontalImage.Margin = new Thickness(10 + left, 10 + top, 10, 10 + bottom); // The left and right on the grid is a ratio, but the image has a fixed size so the margins there would appear bigger
                HorizontalContentPanel.Margin = new Thickness(10, 10 + top, 10 + right, 10 + bottom);
                // The close button sits at the top right, so only the top and right insets move
                // it.
                CloseButton.Margin = new Thickness(0, 10 + top, 10 + right, 0);
            });
        }
    }
}
