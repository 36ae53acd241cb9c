/*
 * Shows collectable map entries in a flow list and keeps its layout matched to the device's
 * safe-area margins and the ad-removal setting. The list's items source is bound to grouped or
 * ungrouped data, depending on the view model's GroupEntries flag, and is rebound whenever that
 * flag changes. AppearingLogic subscribes to app events and to margin changes, and OnDisappearing
 * undoes both. The subscription token is the shared state that stops these handlers from being
 * attached twice. Scrolling either popup fades its close button out.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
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
    [MvxTabbedPagePresentation(Position = TabbedPosition.Tab, WrapInNavigationPage = false)]
    public partial class CollectableGroupingMorePage : MvxContentPage<CollectableGroupingMoreViewModel>, IDisposable
    {
        #region Members

        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Null whenever no subscription is held. AppearingLogic tests this to attach both handlers
        /// only once, and OnDisappearing clears it so the next appearance attaches them again.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken;

        #endregion
        #region Constructor

        public CollectableGroupingMorePage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
            // The constructor subscribes here as well, so the OnAppearing call that follows only
            // refreshes the margins, because the token is already set.
            AppearingLogic();
        }

        #endregion

        #region Setup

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

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.ScrollToMapEntry += (s, entry) =>
            {
                // Posted to the main thread and scrolled without animation, so the requested entry
                // lands at the top of the list.
                MainThread.BeginInvokeOnMainThread(() => DataListView.FlowScrollTo(entry, Xamarin.Forms.ScrollToPosition.Start, false));
            };

            // a tapped entry opens its popup
            DataListView.FlowItemTappedCommand = new Command<MapEntry>(entry =>
            {
                ViewModel.SelectedEntry = entry;
                ViewModel.ShowEntryPopup = true;
            });

            ViewModel.PropertyChanged += (s, e) =>
            {
                // Rebinds the list whenever GroupEntries changes. The call below applies the same
                // choice for the value the flag has now, since this handler only sees later
                // changes.
                if (e.PropertyName == nameof(ViewModel.GroupEntries))
                {
                    DataListView.SetBinding(DLToolkit.Forms.Controls.FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
                }
            };

            DataListView.SetBinding(DLToolkit.Forms.Controls.FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
        }
        
        private void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
                {
                    // Margins are refreshed only for a RemoveAds event while the setting is true,
                    // which sends UpdateSafeAreaMargins into its branch that collapses the ad
                    // area.
                    if (e.Event == AppEvent.OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                    {
                        UpdateSafeAreaMargins();
                    }
                }, MvxReference.Strong);

                // Because this sits inside the token guard, repeated appearances never add a
                // second margin handler.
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
            // Margins and settings are read on the calling thread, and only the view changes are
            // posted to the main thread.
            var margins = _deviceInfo.GetDeviceMargins();
            var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (!appSettings.RemoveAds)
                {
                    AdMobView.Margin = new Xamarin.Forms.Thickness(margins.Left, 0, margins.Right, 0);
                }
                else
                {
                    // With ads removed, the ad view loses its margins, the grid collapses to zero
                    // height and its children are dropped.
                    AdMobView.Margin = new Xamarin.Forms.Thickness(0);
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();
                }

                ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;
                DataListView.Margin = new Xamarin.Forms.Thickness(margins.Left, 0, margins.Right, 0);
                
                // Popups sit 20 units inside the safe area on each side. For example, a left
                // margin of 44 gives a left inset of 64.
                PopupFrame.Margin = new Xamarin.Forms.Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
                
                SettingsPopupFrame.Margin = new Xamarin.Forms.Thickness(20 + margins.Left, 20, 20 + margins.Right, 20);
            });
        }

        #endregion

        #region Events
        
        private void OnPopupScrollViewScrolled(object sender, Xamarin.Forms.ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, PopupCloseButton);
        }
        
        private void OnSettingsPopupScrollViewScrolled(object sender, Xamarin.Forms.ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
        }

        private void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button)
        {
            // Opacity falls linearly with scroll depth: 1 at 0, 0.5 at 50, and 0 at 100 or beyond,
            // after the clamp. Taps pass through once opacity drops below 0.2, which is past a
            // depth of 80.
            double newOpacity = 1 - (scrollY / 100.0d);
            button.Opacity = Math.Max(newOpacity, 0);
            button.InputTransparent = newOpacity < 0.2;
        }

        #endregion
        
        #region IDisposable

        public void Dispose()
        {
            // Both calls are null-conditional, so Dispose works whether or not a subscription or
            // ad view is present.
            _subscriptionToken?.Dispose();
            AdMobView?.Dispose();
        }

        #endregion
    }
}
