/*
 * Lays out a push message history page so its list and ad banner clear the device's safe-area
 * margins, and reshapes that layout once ads are removed. While the page is visible it listens for
 * margin changes and app events, and each one recomputes the layout from the current margins and
 * ad setting on the main thread. Disappearing detaches both listeners, and Dispose releases the
 * subscription and two views.
 */
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using static EoWCompanion.Core.Model.Messages.AppEvent;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class PushMessageHistoryPage : MvvmCross.Forms.Views.MvxContentPage<PushMessageHistoryViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Set only while the page is shown; it is null before the first appearance and after each
        /// disappearance.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken = default!;

        public PushMessageHistoryPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The page only re-lays itself out when the event is RemoveAds and the setting already
            // reports ads removed.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(e => {
                if (e.Event == OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                    UpdateSafeAreaMargins();
            }, MvxReference.Strong);

            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            // Applies the layout once on appearing, so it is right before any change event fires.
            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;

            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null!;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection at once keeps items from staying highlighted, so tapping the
            // same item again raises a new selection change.
            if (sender is CollectionView c)
                c.SelectedItem = null!;
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            // Both values are read on the calling thread, and the closure captures them for the
            // main-thread update.
            var removeAds = Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!removeAds)
                {
                    // With ads shown, the banner takes the bottom inset, so the list gets no
                    // bottom margin and no footer.
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);

                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    DataListView.FooterTemplate = null!;
                    DataListView.Footer = null!;
                }
                else
                {
                    // With ads removed, the banner is collapsed and emptied. The bottom inset
                    // moves to a transparent footer of that height: a bottom margin of 34 gives a
                    // 34-high footer, so the last item can scroll clear of the edge.
                    AdMobView.Margin = new Thickness(0);
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();

                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    // A non-null Footer is needed so the footer template is rendered.
                    DataListView.Footer = "Placeholder";
                    DataListView.FooterTemplate = new DataTemplate(() =>
                    {
                        var grid = new Grid();
                        grid.HeightRequest = deviceMargins.Bottom;
                        grid.BackgroundColor = Color.Transparent;
                        return grid;
                    });
                }
            });
        }

        public void Dispose()
        {
            // Disposing the token also ends the subscription if OnDisappearing never ran.
            _subscriptionToken?.Dispose();

            CustomTitle?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
