/*
 * Keeps the master menu list clear of the device's safe-area insets. While the page is visible it
 * listens for margin changes. On appearing, and on each change, it reads the current margins and
 * applies them on the main thread: the left and top insets become the list's margin, and the
 * bottom inset sizes a transparent footer spacer.
 */
using EoWCompanion.Core.Resources;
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
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, Position = MasterDetailPosition.Master, WrapInNavigationPage = false, NoHistory = true)]
    public partial class MasterPage : MvxContentPage<MasterViewModel>
    {
        readonly IDeviceInfoService _deviceInfo;

        public MasterPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removal in OnDisappearing, so repeated appearances never attach the
            // handler twice.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            // Applies the margins as they stand now, since the event only reports later changes.
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                MenuListView.Margin = new Thickness(deviceMargins.Left, deviceMargins.Top, 0, 0);
                MenuListView.Header = AppResources.MasterMenu_Title;
                // The footer needs a non-null value so the template below gets rendered; the text
                // itself is never shown.
                MenuListView.Footer = "Placeholder";
                MenuListView.FooterTemplate = new DataTemplate(() =>
                {
                    var view = new Grid();
                    // Bottom inset plus 10 of padding, e.g. an inset of 34 gives a 44-high spacer.
                    view.HeightRequest = deviceMargins.Bottom + 10;
                    view.BackgroundColor = Color.Transparent;
                    return view;
                });
            });
        }
    }
}
