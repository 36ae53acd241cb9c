/*
 * Keeps the in-app purchasing content grid clear of device safe-area insets. The page resolves the
 * device info service once, listens for margin changes only while it is visible, and reapplies the
 * margins each time it appears or a change is raised.
 */
using System;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
    {
        #region Fields

        private readonly IDeviceInfoService _deviceInfo;

        #endregion

        #region Constructors

        public InAppPurchasingPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();

            InitializeComponent();
        }

        #endregion

        #region Lifecycle

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Pairing this subscription with the removal in OnDisappearing stops a hidden page
            // from reacting to changes. The immediate update picks up any change made while the
            // page was hidden.
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
        }

        #endregion

        #region Methods

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();

            // The grid is updated on the main thread whichever thread raised the change. For
            // example, insets of left 44, right 0 and bottom 34 give margins of 54, 15, 10 and 49.
            MainThread.BeginInvokeOnMainThread(
                () => { ContentGrid.Margin = new Xamarin.Forms.Thickness(10 + margins.Left, 15, 10 + margins.Right, 15 + margins.Bottom); });
        }

        #endregion
    }
}
