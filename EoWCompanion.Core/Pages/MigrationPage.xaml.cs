/*
 * A modal page that keeps its scroll view and content stack clear of the device's safe-area
 * margins. It listens for margin changes only while shown, and applies the margins both on
 * appearing and after each change. Margins are read on the calling thread and applied on the main
 * thread.
 */
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using EoWCompanion.Core.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class MigrationPage : MvxContentPage<MigrationViewModel>
    {
        readonly IDeviceInfoService _deviceInfo;

        public MigrationPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The subscription is paired with the removal in OnDisappearing, so a hidden page is
            // not updated.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            // Applies the current margins at once rather than waiting for a change event.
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

        void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();
            MainThread.BeginInvokeOnMainThread(() => {
                ScrollView.Margin = new Thickness(0, margins.Top, 0, 0);
                // The top inset goes only on the scroll view, and the sides keep a 10-unit base
                // padding; for example, a left margin of 44 gives 54.
                ContentStack.Margin = new Thickness(10 + margins.Left, 5, 10 + margins.Right, margins.Bottom);
                // Jumps back to the top without animation each time the margins are applied.
                ScrollView.ScrollToAsync(0, 0, false);
            });
        }
    }
}
