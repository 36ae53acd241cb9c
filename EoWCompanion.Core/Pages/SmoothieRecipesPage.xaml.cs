/*
 * Shows the smoothie recipe list on a detail page and keeps its margins, ad area and footer in
 * step with the device's safe-area insets and the ad and summary settings. The constructor and
 * each OnAppearing run AppearingLogic, which subscribes to app events and margin changes once and
 * then relays out the page. OnDisappearing detaches both, so the next appearance attaches them
 * again. All layout changes are posted to the main thread. The view model can also ask the list to
 * scroll to an entry.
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

// ReSharper disable InconsistentNaming

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true,
        Position = MasterDetailPosition.Detail)]
    public partial class SmoothiesRecipePage : MvxContentPage<SmoothieRecipesViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// A non-null token means both the messenger subscription and the DeviceMarginsChanged
        /// handler are attached; AppearingLogic and OnDisappearing rely on this pairing.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken;

        public SmoothiesRecipePage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            InitializeComponent();
            DataListView.FlowColumnTemplate = LoadDataTemplate();

            // OnAppearing calls this again later, but the token check keeps the handlers from
            // being attached twice.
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

            // Detaching here lets AppearingLogic attach the handler again on the next appearance
            // without doubling it.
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

            ViewModel.ScrollToSmoothieRecipesEntry += (s, entry) =>
            {
                // The scroll is posted to the main thread, with no animation and the entry placed
                // at the top.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false);
                });
            };
        }

        private void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                // A strong reference keeps the handler alive until it is unsubscribed in
                // OnDisappearing. Only a RemoveAds event with the setting now on causes a
                // relayout.
                _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
                {
                    if (e.Event == AppEvent.OccuredEvent.RemoveAds &&
                        Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                    {
                        UpdateSafeAreaMargins();
                    }
                }, MvxReference.Strong);

                _deviceInfo.DeviceMarginsChanged += OnDeviceMarginsChanged;
            }

            // This runs on every call, so margins are recomputed even when the handlers are
            // already attached.
            UpdateSafeAreaMargins();
        }

        private void OnDeviceMarginsChanged(object sender, EventArgs e)
        {
            UpdateSafeAreaMargins();
        }

        private void UpdateSafeAreaMargins()
        {
            // Margins and settings are read on the calling thread and captured by the posted
            // closure.
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;

                // With ads shown, the ad view takes the side and bottom insets and the list only
                // the side insets.
                if (!appSettings.RemoveAds)
                {
                    AdMobView.Margin = new Thickness(deviceMargins.Left,
                        0,
                        deviceMargins.Right,
                        deviceMargins.Bottom);

                    DataListView.Margin = new Thickness(deviceMargins.Left,
                        0,
                        deviceMargins.Right,
                        0);

                    ProgressTextStack.Margin = new Thickness(0);
                }
                else
                {
                    // With ads removed, the ad area is collapsed to zero height and its children
                    // are dropped.
                    AdMobView.Margin = new Thickness(0);
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();

                    if (ChecklistSummaryGrid.IsVisible)
                    {
                        // If the summary is visible, the progress text absorbs the bottom inset,
                        // so no list footer is needed.
                        ProgressTextStack.Margin = new Thickness(0,
                            0,
                            0,
                            deviceMargins.Bottom);

                        DataListView.Margin = new Thickness(deviceMargins.Left,
                            0,
                            deviceMargins.Right,
                            0);

                        DataListView.Footer = null;
                    }
                    else
                    {
                        ProgressTextStack.Margin = new Thickness(0);

                        DataListView.Margin = new Thickness(deviceMargins.Left,
                            0,
                            deviceMargins.Right,
                            0);

                        // If not, a non-null Footer lets the template add a transparent spacer as
                        // tall as the bottom inset, so the last rows stay clear of the screen
                        // edge.
                        DataListView.Footer = "Placeholder";
                        DataListView.FooterTemplate = new DataTemplate(() =>
                        {
                            var grid = new Grid();
                            grid.HeightRequest = deviceMargins.Bottom;
                            grid.BackgroundColor = Color.Transparent;
                            return grid;
                        });
                    }
                }
            });
        }

        private void OnSettingsPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
        }

        private void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button)
        {
            // Opacity fades over the first 100 units of scroll. At 50 it is 0.5. At 80 it is 0.2
            // and the button still takes taps. At 90 it is 0.1 and taps pass through. At 150 it is
            // -0.5, which is clamped to 0.
            var opacity = 1 - scrollY / 100;
            button.Opacity = Math.Max(opacity, 0);
            button.InputTransparent = opacity < 0.2;
        }

        public void Dispose()
        {
            // This releases the messenger token, the custom title and the ad view.
            _subscriptionToken?.Dispose();
            CustomTitle?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
