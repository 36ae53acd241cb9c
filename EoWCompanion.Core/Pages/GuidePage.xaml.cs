/*
 * Keeps the page's bottom padding in line with the device's safe-area margins. On appearing it
 * subscribes to messenger AppEvents and to device margin changes, then applies the margins once.
 * On disappearing it removes both, so updates only run while the page is shown. Margins are read
 * on the calling thread and applied on the main thread.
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
    [MvxMasterDetailPagePresentation(Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class GuidePage : MvxContentPage<GuideViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Null whenever the page is not subscribed to AppEvent messages.
        /// </summary>
        private MvxSubscriptionToken? _subscriptionToken;

        public GuidePage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A strong reference keeps this lambda alive until it is unsubscribed in
            // OnDisappearing.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
            {
                // Reacts only when the event is RemoveAds and the setting currently reports ads
                // removed.
                if (e.Event == AppEvent.OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                {
                    UpdateSafeAreaMargins();
                }
            }, MvxReference.Strong);

            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;

            UpdateSafeAreaMargins();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;

            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                // Clearing the token means a repeated OnDisappearing skips the unsubscribe.
                _subscriptionToken = null;
            }
        }
        
        private void OnDeviceMarginsChanged(object? sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The content view's own margin is zeroed, and only the bottom inset goes to the
                // view model, for example a bottom margin of 34 gives Thickness(0, 0, 0, 34).
                ContentView.Margin = new Thickness(0);

                ViewModel.SetSystemPadding(new Thickness(0, 0, 0, deviceMargins.Bottom));
            });
        }

        public void Dispose()
        {
            _subscriptionToken?.Dispose();
            CustomTitle?.Dispose();
        }
    }
}
