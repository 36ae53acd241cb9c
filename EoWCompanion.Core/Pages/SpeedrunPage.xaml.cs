/*
 * Fits the page's content to the device's safe-area margins and collapses the ad area once ads are
 * removed. While the page is visible, it listens both for an app event and for device margin
 * changes, and each of them reapplies the margins. It stops listening again when the page
 * disappears. Scroll requests raised by the view model are forwarded to the list on the main
 * thread, and Dispose releases the subscription token and two controls.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class SpeedrunPage : MvxContentPage<ViewModels.SpeedrunViewModel>, IDisposable
    {
        readonly IDeviceInfoService _deviceInfo;
        readonly IMvxMessenger _messenger;

        MvxSubscriptionToken _subscriptionToken;

        /// <summary>
        /// The constructor.
        /// </summary>
        public SpeedrunPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the page is appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The strong reference keeps the handler alive whatever happens to the page, so the
            // unsubscribe in OnDisappearing is what ends it. Margins are recomputed only for a
            // RemoveAds event that arrives while the setting is already true.
            _subscriptionToken = _messenger.Subscribe<AppEvent>((e) =>
            {
                if (e.Event == AppEvent.OccuredEvent.RemoveAds &&
                    Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                {
                    UpdateSafeAreaMargins();
                }
            }, MvxReference.Strong);
            _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            // Margin changes made while the page was hidden were not observed, so the margins are
            // applied at once.
            UpdateSafeAreaMargins();
        }

        /// <summary>
        /// Occurs when the page is disappearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _deviceInfo.DeviceMarginsChanged -= OnDeviceMarginsChanged;

            // The null check and the reset make a second OnDisappearing without an OnAppearing in
            // between harmless.
            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }
        }

        /// <summary>
        /// Occurs when the view model is set.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Posting to the main thread lets ScrollToStep be raised from any thread; the step is
            // brought to the start of the list without animation.
            ViewModel.ScrollToStep += (s, step) => MainThread.BeginInvokeOnMainThread(() => DataListView.FlowScrollTo(step, ScrollToPosition.Start, false));
        }

        /// <summary>
        /// Occurs when the device margins have changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        /// <summary>
        /// Updates the safe area margins according to the current device state.
        /// </summary>
        private void UpdateSafeAreaMargins()
        {
            // Both values are read on the calling thread, and only the control updates are posted
            // to the main thread.
            Thickness deviceMargin = _deviceInfo.GetDeviceMargins();
            bool removeAds = Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds;

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // With margins (44, 0, 44, 34) and ads shown, the bottom 34 goes to AdMobView and
                // the content gets a bottom of 0. With ads removed, the content takes the 34
                // instead.
                if (!removeAds)
                {
                    AdMobView.Margin = new Thickness(deviceMargin.Left, 0, deviceMargin.Right, deviceMargin.Bottom);
                    StartContentStack.Margin = new Thickness(deviceMargin.Left, 0, deviceMargin.Right, 0);
                    RunContentGrid.Margin = new Thickness(deviceMargin.Left, 0, deviceMargin.Right, 0);
                }
                else
                {
                    AdMobView.Margin = new Thickness(0);
                    AdMobGrid.HeightRequest = 0;
                    // Nothing on this page adds children back, so the ad area stays empty for the
                    // life of this instance.
                    AdMobGrid.Children.Clear();
                    StartContentStack.Margin = new Thickness(deviceMargin.Left, 0, deviceMargin.Right, deviceMargin.Bottom);
                    RunContentGrid.Margin = new Thickness(deviceMargin.Left, 0, deviceMargin.Right, deviceMargin.Bottom);
                }
            });
        }

        /// <summary>
        /// Disposes all members.
        /// </summary>
        public void Dispose()
        {
            _subscriptionToken?.Dispose();
            CustomTitle?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
