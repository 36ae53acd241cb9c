/*
 * Code-behind for a tabbed MvvmCross page that shows map entries in a flow list, keeps the ad
 * banner, list and popups inset by the device's side margins, and fades popup close buttons as
 * their content scrolls. The constructor and OnAppearing both run AppearingLogic, which subscribes
 * to app events and margin changes only while the subscription token is null. OnDisappearing
 * removes both subscriptions and clears the token, so the next appearance subscribes again.
 * OnViewModelSet connects view-model events to the list and binds it to grouped or ungrouped data.
 * All control updates are posted to the main thread.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MvvmCross;
using MvvmCross.Forms.Views;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;

using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using Xamarin.Essentials;

namespace EoWCompanion.Core.Pages
{
    [MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectableGroupingPage : MvxContentPage<CollectableGroupingViewModel>, IDisposable
    {
        readonly IDeviceInfoService _deviceInfo;
        readonly IMvxMessenger _messenger;
        /// <summary>
        /// Null means not subscribed; this token guards both the messenger subscription and the
        /// DeviceMarginsChanged handler.
        /// </summary>
        MvxSubscriptionToken _subscriptionToken = null;

        public CollectableGroupingPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();

            // Applies margins before the first appearance; the later OnAppearing call does not
            // subscribe twice because the token is already set.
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

            if (_subscriptionToken != null){
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // The scroll is posted to the main thread so the list is only touched there, whatever
            // thread raises the event.
            ViewModel.ScrollToMapEntry += (s, entry) =>
            {
                MainThread.BeginInvokeOnMainThread(() => DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false));
            };

            // a tapped entry opens its popup
            DataListView.FlowItemTappedCommand = new Command<MapEntry>(entry =>
            {
                ViewModel.SelectedEntry = entry;
                ViewModel.ShowEntryPopup = true;
            });

            ViewModel.PropertyChanged += (s, e) =>
            {
                // When grouping is toggled, the list is rebound to Data or UngroupedData.
                if (e.PropertyName == nameof(ViewModel.GroupEntries))
                {
                    DataListView.SetBinding(DLToolkit.Forms.Controls.FlowListView.FlowItemsSourceProperty,
                        ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
                }
            };

            // Initial binding, since the PropertyChanged handler only reacts to later changes.
            DataListView.SetBinding(DLToolkit.Forms.Controls.FlowListView.FlowItemsSourceProperty,
                ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
        }

        void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                // A strong reference keeps this handler alive until it is unsubscribed. Only a
                // RemoveAds event with the setting now on re-runs the margin update, which
                // collapses the ad area.
                _subscriptionToken = _messenger.Subscribe<AppEvent>((e) =>
                {
                    if (e.Event == AppEvent.OccuredEvent.RemoveAds &&
                        Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                    {
                        UpdateSafeAreaMargins();
                    }
                }, MvxReference.Strong);

                _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            }

            UpdateSafeAreaMargins();
        }

        void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        void UpdateSafeAreaMargins()
        {
            var margins = _deviceInfo.GetDeviceMargins();
            var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!appSettings.RemoveAds)
                {
                    AdMobView.Margin = new Thickness(margins.Left, 0.0, margins.Right, 0.0);
                }
                else
                {
                    AdMobView.Margin = new Thickness(0.0);
                    // With ads removed, the ad grid collapses to zero height and its children are
                    // cleared.
                    AdMobGrid.HeightRequest = 0.0;
                    AdMobGrid.Children.Clear();
                }

                ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;
                DataListView.Margin = new Thickness(margins.Left, 0.0, margins.Right, 0.0);
                // Popups keep a 20-unit inset plus the device margin on each side, e.g. left
                // margin 44 gives 64.
                PopupFrame.Margin = new Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
                SettingsPopupFrame.Margin = new Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
            });
        }

        void OnPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, PopupCloseButton);
        }

        void OnSettingsPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
        }

        void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, Controls.CommandGrid button)
        {
            // Opacity falls by 0.01 per scrolled unit: at 50 it is 0.5; at 85 it is 0.15, so taps
            // pass through; at 150 it is -0.5, shown as 0.
            var opacity = 1.0 - scrollY / 100;
            button.Opacity = Math.Max(opacity, 0.0);
            button.InputTransparent = opacity < 0.2;
        }

        public void Dispose()
        {
            // Disposing the token ends the messenger subscription if one is still active.
            _subscriptionToken?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
