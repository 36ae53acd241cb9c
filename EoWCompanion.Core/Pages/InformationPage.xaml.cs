/*
 * Keeps the information page's content panel clear of device safe areas: while the page is visible
 * it listens for margin changes from the device info service and reapplies margins on the main
 * thread. Disposing the page disposes its custom title.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Resources;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    /// <summary>
    /// Page implementation for Information screen.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class InformationPage : MvxContentPage<InformationViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;

        /// <summary>
        /// Constructs a <see cref="InformationPage"/> instance.
        /// </summary>
        public InformationPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Listening only while visible, paired with the removal in OnDisappearing, keeps a
            // hidden page from updating. Margins are applied at once because no change event may
            // arrive.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            this.UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            this.UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var thickness = _deviceInfo.GetDeviceMargins();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The top is a fixed 50 and ignores the top inset; the bottom adds 50 to the
                // inset, so a bottom inset of 34 gives 84.
                this.ContentPanel.Margin = new Xamarin.Forms.Thickness(thickness.Left, 50, thickness.Right, 50 + thickness.Bottom);
            });
        }

        public void Dispose()
        {
            // If CustomTitle is null, nothing is disposed.
            this.CustomTitle?.Dispose();
        }
    }
}
