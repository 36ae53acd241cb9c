/*
 * Keeps the ad banner and the list's margins in line with the device's safe-area insets and with
 * whether ads have been removed. Handlers for inset changes and app events are attached in
 * OnAppearing and detached in OnDisappearing, so each appearance adds one of each. Every path ends
 * in UpdateSafeAreaMargins, which reads the current insets and settings and then applies the
 * layout on the main thread.
 */
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AmiibosPage : MvxContentPage<AmiibosViewModel>, IDisposable
    {
        #region Fields

        readonly IDeviceInfoService _deviceInfo;
        readonly IMvxMessenger _messenger;
        MvxSubscriptionToken _subscriptionToken;
        #endregion

        #region Constructor

        public AmiibosPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
        }
        #endregion

        #region Life Cycle

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The subscription is strong and the lambda captures this page, so the messenger keeps
            // the page alive until OnDisappearing unsubscribes.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
            {
                // Only a RemoveAds event with the setting now true triggers a relayout; all other
                // events are ignored.
                if (e.Event == AppEvent.OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                {
                    UpdateSafeAreaMargins();
                }
            }, MvxReference.Strong);

            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            // Applied once right away so the layout is correct on first display, not only after a
            // change.
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;

            // The null check covers a disappearance with no earlier subscription and stops a
            // second unsubscribe.
            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }
        }
        #endregion

        #region Margin Update Methods

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            // The insets are read on the calling thread and captured by the main-thread lambdas
            // below.
            Thickness deviceMargins = _deviceInfo.GetDeviceMargins();

            if (!Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // With ads shown, the banner takes the side and bottom insets, so the list
                    // needs neither a bottom margin nor a footer.
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    DataListView.FooterTemplate = null;
                    DataListView.Footer = null;
                });
            }
            else
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    AdMobView.Margin = new Thickness(0);
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    // A non-null Footer is needed for FooterTemplate to render; the template
                    // builds a transparent spacer as tall as the bottom inset, e.g. 34 for an
                    // inset of 34, so the last rows scroll clear of it.
                    DataListView.Footer = "Placeholder";
                    DataListView.FooterTemplate = new DataTemplate(() =>
                    {
                        Grid grid = new Grid();
                        grid.HeightRequest = deviceMargins.Bottom;
                        grid.BackgroundColor = Color.Transparent;
                        return grid;
                    });
                });
            }
        }
        #endregion

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            _subscriptionToken?.Dispose();
            CustomTitle?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
