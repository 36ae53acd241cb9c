/*
 * Keeps the tab's ad banner and data list inset by the device's left and right safe-area margins,
 * and collapses the ad area once ads are removed. Construction and appearing attach a messenger
 * subscription and a margin-change handler as a pair, guarded by the token so repeated calls
 * attach them once. Disappearing detaches both. Every trigger ends in one margin update applied on
 * the main thread.
 */
using System;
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

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage=false)]
	public partial class CollectableMoreTabPage : MvxContentPage<CollectableMoreTabViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Null whenever not subscribed; while set, it also means the margin-change handler is
        /// attached.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken;

        public CollectableMoreTabPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
            // The token check keeps the later OnAppearing call from subscribing a second time.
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
                _subscriptionToken = null;
            }
        }

        private void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                // With a strong reference the lambda stays alive until OnDisappearing or Dispose
                // releases it through the token.
                _subscriptionToken = _messenger.Subscribe<AppEvent>((e) =>
                {
                    // Layout is re-applied only for a RemoveAds event, and only when the stored
                    // setting confirms ads are off.
                    if (e.Event == AppEvent.OccuredEvent.RemoveAds)
                    {
                        var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
                        if (settings.RemoveAds)
                        {
                            UpdateSafeAreaMargins();
                        }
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
        
        private void UpdateSafeAreaMargins()
        {
            // Read before dispatching, so the UI lambda applies one captured snapshot.
            Thickness deviceMargins = _deviceInfo.GetDeviceMargins();
            var settings = Mvx.IoCProvider.Resolve<IAppSettings>();
            var removeAds = settings.RemoveAds;

            MainThread.BeginInvokeOnMainThread(() => 
            {
                if (!removeAds)
                {
                    // Only side insets apply; Left 44, Right 44 gives Thickness(44, 0, 44, 0).
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                }
                else
                {
                    AdMobView.Margin = new Thickness(0);
                    // Zero height plus emptied children collapses the banner row.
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
