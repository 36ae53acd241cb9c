/*
 * Keeps the speedrun leaderboard page's ad banner and list margins in step with the device's
 * safe-area margins and the remove-ads setting. The constructor and every appearance run one setup
 * routine, which subscribes to app events and margin changes only while the subscription token is
 * null, so repeated calls don't stack handlers. Disappearing detaches both and clears the token.
 * Each trigger ends in one layout routine that applies margins on the main thread.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.ViewModels;
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Label = Xamarin.Forms.Label;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage = false)]
    public partial class SpeedrunLeaderboardPage : MvxContentPage<SpeedrunLeaderboardViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Null means not subscribed; it also guards attaching the margin-change handler.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken = null;

        public SpeedrunLeaderboardPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            
            InitializeComponent();
            
            // OnAppearing calls this again right after construction; the null-token guard keeps
            // that second call from adding duplicate handlers.
            AppearingLogic();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            AppearingLogic();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;
            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                // Clearing the token lets the next appearance subscribe again.
                _subscriptionToken = null;
            }
        }

        void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                // A strong reference keeps this closure alive until it is explicitly unsubscribed,
                // rather than letting it be collected.
                _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
                {
                    if (e.Event == AppEvent.OccuredEvent.RemoveAds)
                    {
                        // Only acts once the setting is on, so the banner collapses when ads are
                        // removed; other cases change nothing here.
                        if(Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                            UpdateSafeAreaMargins();
                    }
                }, MvxReference.Strong);
                _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            }

            UpdateSafeAreaMargins();
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            var removeAds = Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds;
            // Margins and the setting are read before dispatch, and the view elements are touched
            // only inside the main-thread callback.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!removeAds)
                {
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                }
                else
                {
                    AdMobView.Margin = new Thickness(0);
                    // Zero height plus clearing the children takes the banner out of layout rather
                    // than just shrinking its margin.
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();
                }
                DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
            });
        }

        public void Dispose()
        {
            _subscriptionToken?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
