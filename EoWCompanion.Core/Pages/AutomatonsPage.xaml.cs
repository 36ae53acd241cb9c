/*
 * Lays out a Xamarin.Forms detail page listing automatons around the device's safe-area insets and
 * an ad banner, and fades its settings popup close button as that popup scrolls. The constructor
 * and each OnAppearing call AppearingLogic, which attaches the app-event and margin-change
 * handlers once and then recomputes the layout. OnDisappearing detaches both, so the next
 * appearance attaches them again. UpdateSafeAreaMargins reads settings and insets on the calling
 * thread but changes controls only on the main thread.
 */
using System.CodeDom.Compiler;
using EoWCompanion.Core.Controls;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;
using static EoWCompanion.Core.Model.Messages.AppEvent;
using MvvmCross;
using EoWCompanion.Core.Model.Settings;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using System;
using EoWCompanion.Core.Model.Messages;

namespace EoWCompanion.Core.Pages
{
    [XamlFilePath("Pages\\AutomatonsPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class AutomatonPage : MvxContentPage<AutomatonsViewModel>, IDisposable
    {
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Null means the messenger and margin handlers are detached, so this token also serves as
        /// the attach flag.
        /// </summary>
        private MvxSubscriptionToken _subscriptionToken;

        public AutomatonPage()
        {
            _deviceInfo = Mvx.IoCProvider.Resolve<IDeviceInfoService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            InitializeComponent();
            // OnAppearing runs this again right after construction, and the null-token guard keeps
            // that second call from subscribing twice.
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

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // The scroll is posted to the main thread and puts the entry at the top of the list
            // without animation.
            ViewModel.ScrollToAutomatonsEntry += (s, entry) => MainThread.BeginInvokeOnMainThread(() => DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false));
        }

        private void AppearingLogic()
        {
            if (_subscriptionToken == null)
            {
                // A strong reference keeps the lambda alive without holding it in a field, which
                // is why OnDisappearing must unsubscribe the token.
                _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
                {
                    // Only a RemoveAds event that arrives after the setting has become true
                    // triggers a relayout.
                    if (e.Event == OccuredEvent.RemoveAds && Mvx.IoCProvider.Resolve<IAppSettings>().RemoveAds)
                    {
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

        private void UpdateSafeAreaMargins()
        {
            // Insets and settings are read here, before posting, so the queued lambda works from
            // these values.
            var deviceMargins = _deviceInfo.GetDeviceMargins();
            var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ChecklistSummaryGrid.IsVisible = appSettings.ShowChecklistSummary;
                if (appSettings.RemoveAds)
                {
                    // With ads removed, the banner is collapsed to zero height and emptied.
                    AdMobView.Margin = new Thickness(0, 0, 0, 0);
                    AdMobGrid.HeightRequest = 0;
                    AdMobGrid.Children.Clear();
                    if (ChecklistSummaryGrid.IsVisible)
                    {
                        // The visible summary stack absorbs the bottom inset, so the list needs no
                        // footer.
                        ProgressTextStack.Margin = new Thickness(0, 0, 0, deviceMargins.Bottom);
                        DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                        DataListView.Footer = null;
                    }
                    else
                    {
                        ProgressTextStack.Margin = new Thickness(0, 0, 0, 0);
                        DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                        // Footer must be non-null for FooterTemplate to render, and the template
                        // ignores this string. The transparent grid is the height of the bottom
                        // inset, which lets the last rows scroll clear of it.
                        DataListView.Footer = "Placeholder";
                        DataListView.FooterTemplate = new DataTemplate(() =>
                        {
                            return new Grid
                            {
                                HeightRequest = deviceMargins.Bottom,
                                BackgroundColor = Color.Transparent
                            };
                        });
                    }
                }
                else
                {
                    // With ads shown, the banner takes the side and bottom insets.
                    AdMobView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, deviceMargins.Bottom);
                    DataListView.Margin = new Thickness(deviceMargins.Left, 0, deviceMargins.Right, 0);
                    ProgressTextStack.Margin = new Thickness(0, 0, 0, 0);
                }
            });
        }

        private void OnSettingsPopupScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            SetPopupCloseButtonOpacityForScrollDepth(e.ScrollY, SettingsPopupCloseButton);
        }

        private void SetPopupCloseButtonOpacityForScrollDepth(double scrollY, CommandGrid button)
        {
            // Scrolling 50 gives 0.5 and 150 gives -0.5, which is clamped to 0. At 80 the value is
            // 0.2, so the button still takes taps, and at 90 it stops. The tap check uses the
            // unclamped value.
            var opacity = 1 - (scrollY / 100);
            button.Opacity = Math.Max(opacity, 0);
            button.InputTransparent = opacity < 0.2;
        }

        public void Dispose()
        {
            _subscriptionToken?.Dispose();
            CustomTitle?.Dispose();
            AdMobView?.Dispose();
        }
    }
}
