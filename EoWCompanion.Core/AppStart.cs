/*
 * Sets up the app's opening screens, then enters the main content by reopening the last-used
 * overworld map or a fallback. While the app runs, it blocks navigation to locked view models
 * until they are purchased, and it counts navigations and map popups to show interstitial ads
 * unless ads are removed. It also disposes popped pages and trims the Forms navigation stack.
 * NavigateToAppContent must run before the page events are hooked, because it calls
 * RegisterNavigationPageEvents in its finally block.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Resources;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Forms.Views;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NLog;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.Generic;

namespace EoWCompanion.Core
{
    public class AppStart : MvxAppStart
    {
        private readonly IAppSettings _settings;
        private readonly IMvxMessenger _messenger;
        private readonly IMigrationService _migrationService;
        private readonly IMapDatabaseRepository _mapDatabaseRepository;
        /// <summary>
        /// Names of view model types that stay locked until a matching "viewModel:" entry appears
        /// in PurchasedUnlocks.
        /// </summary>
        private readonly HashSet<string> _defaultLockedViewModels;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
        private List<Type> _interstitialAdTriggerViewModels;
        private MvxSubscriptionToken _popupShownSubscriptionToken;
        /// <summary>
        /// Counts arrivals at the ad-trigger view models listed in OnDidNavigate; it is never
        /// reset, so ads fire on exact multiples.
        /// </summary>
        private ulong _navigationCounter;
        private ulong _popupShownCounter;
#pragma warning restore IDE0060 // Nicht verwendete Parameter entfernen

        /// <summary>
        /// The ad handlers are attached only when ads are not removed at construction. If RemoveAds
        /// becomes true later, each handler detaches itself on its next call.
        /// </summary>
        public AppStart(IMvxApplication application, IMvxMessenger messenger, IAppSettings settings, IMigrationService migrationService, IMvxNavigationService navigationService, IMapDatabaseRepository mapDatabaseRepository) : base(application, navigationService)
        {
            _settings = settings;
            _messenger = messenger;
            _migrationService = migrationService;
            _mapDatabaseRepository = mapDatabaseRepository;
            _defaultLockedViewModels = Metadata.GetDefaultLockedViewModels();
            NavigationService.WillNavigate += OnWillNavigate;

            if (!_settings.RemoveAds)
            {
                NavigationService.DidNavigate += OnDidNavigate;
                _popupShownSubscriptionToken = messenger.Subscribe<MapEntryPopupShown>(OnMapEntryPopupShown);
            }

            Mapsui.UI.Forms.MapControl.UseGPU = settings.RenderMapWithGPU;
        }

        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            // A blank page comes first so that the migration or loading page has a root beneath
            // it.
            await NavigationService.Navigate<BlankViewModel>();

            if (_migrationService.IsMigrationNecessary())
                await NavigationService.Navigate<MigrationViewModel>();
            else
                await NavigationService.Navigate<LoadingContentViewModel>();
        }

        public async Task NavigateToAppContent()
        {
            try
            {
                await NavigationService.Navigate<MasterDetailViewModel>();
                await NavigationService.Navigate<MasterViewModel>();

                // With no maps available there is nothing to open, so the download page is shown.
                if (_settings.MapSettings.AvailableMaps.Any())
                {
                    var lastOverworld = _settings.MapSettings.LastUsedOverworld;
                    var overworlds = (await _mapDatabaseRepository.GetFilteredAsync(m => m.Type == _mapDatabaseRepository.OverworldTypeKey)).ToArray();
                    var lastOverworldMap = overworlds.FirstOrDefault(m => m.File == lastOverworld);

                    // The last-used file must be both listed as available and found among
                    // overworld entries in the database; otherwise the fallback is used.
                    if (_settings.MapSettings.AvailableMaps.Contains(lastOverworld) && lastOverworldMap != null)
                        await NavigationService.Navigate<MapViewModel, string>(lastOverworldMap.Key);
                    else
                    {
                        // Picks the lowest-Level overworld that supports the active mode and has
                        // its file available. For example, among Level 1 (wrong mode) and Level 2
                        // (right mode, available), the Level 2 key is chosen. If no overworld
                        // matches, the result is null.
                        var fallback = overworlds.OrderBy(m => m.Level).FirstOrDefault(m => m.Type == _mapDatabaseRepository.OverworldTypeKey && m.Mode.Contains(_settings.ActiveMode) && _settings.MapSettings.AvailableMaps.Any(available => m.File == available))?.Key;

                        if (!string.IsNullOrEmpty(fallback))
                            await NavigationService.Navigate<MapViewModel, string>(fallback);
                        else
                            await NavigationService.Navigate<MapDownloadViewModel>();
                    }
                }
                else
                    await NavigationService.Navigate<MapDownloadViewModel>();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
#pragma warning disable CS4014, RCS1046
                // Queued from finally, so privacy and terms pages appear even when content
                // navigation threw. They are not awaited by this method. Privacy is awaited before
                // terms, so the terms page is pushed above it.
                _ = Task.Run(async () =>
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        if (!_settings.DataPrivacySettingsShown)
                            await NavigationService.Navigate<DataPrivacySettingsViewModel>();

                        if (!_settings.TermsOfServiceAccepted)
                            await NavigationService.Navigate<TermsOfServiceViewModel>();
                    });
                });
#pragma warning restore CS4014, RCS1046

                // Hooks the current navigation page. Calling this again without
                // UnregisterNavigationPageEvents would attach the handlers twice.
                RegisterNavigationPageEvents();
            }
        }

        internal static void RegisterNavigationPageEvents()
        {
            var navigationPage = FormsApp.GetCurrentNavigationPage();
            navigationPage.Popped += OnNavigationPagePopped;
            navigationPage.Pushed += OnNavigationPagePushed;
        }

        internal static void UnregisterNavigationPageEvents()
        {
            var navigationPage = FormsApp.GetCurrentNavigationPage();
            navigationPage.Popped -= OnNavigationPagePopped;
            navigationPage.Pushed -= OnNavigationPagePushed;
        }

        private void OnWillNavigate(object sender, IMvxNavigateEventArgs e)
        {
            // A dirty view model that intercepts navigation cancels the move and decides itself,
            // through ShouldNavigateNewPage, whether to go on.
            if (FormsApp.GetCurrentActiveViewModel() is IInterceptNavigationViewModel viewModel && viewModel.InterceptNewPageNavigation && viewModel.IsDirty)
            {
                e.Cancel = true;
                viewModel.ShouldNavigateNewPage(e);
            }
            else
            {
#pragma warning disable CS4014, RCS1046
                // A null ViewModel gives a null name, which the HashSet lookup does not find, so
                // the navigation counts as unlocked.
                var type = e.ViewModel?.GetType().Name;
                var isUnlocked = !_defaultLockedViewModels.Contains(type);

                if (!isUnlocked)
                    isUnlocked = _settings.PurchasedUnlocks.Any(u => u == $"viewModel:" + type);

                if (!isUnlocked)
                {
                    e.Cancel = true;
                    // The blocked navigation is replaced by the purchase screen and is not
                    // awaited.
                    NavigationService.Navigate<InAppPurchasingRootViewModel>();
                }
#pragma warning restore CS4014, RCS1046
            }
        }

        private void OnDidNavigate(object sender, IMvxNavigateEventArgs e)
        {
            if (_settings.RemoveAds)
            {
                NavigationService.DidNavigate -= OnDidNavigate;
            }
            else
            {
                var type = e.ViewModel?.GetType();

                if (type == typeof(MapViewModel) ||
                    type == typeof(MapDownloadViewModel) ||
                    type == typeof(CollectableRootViewModel) ||
                    type == typeof(EnemyRootViewModel) ||
                    type == typeof(GuideSelectionViewModel) ||
                    type == typeof(SpeedrunViewModel) ||
                    type == typeof(SpeedrunLeaderboardRootViewModel) ||
                    type == typeof(AmiibosViewModel) ||
                    type == typeof(TipsAndTricksViewModel) ||
                    type == typeof(StatisticViewModel))
                {
                    // Without purchases, every 10th qualifying navigation shows an ad (counts 10,
                    // 20, 30…). Any purchase at all raises this to every 20th.
                    var triggerCount = _settings.PurchasedUnlocks.Any() ? 20ul : 10ul;

                    // The pre-increment means the first ad falls on the 10th or 20th arrival, not
                    // the first.
                    if (++_navigationCounter % triggerCount == 0)
                        Mvx.IoCProvider.Resolve<ICoreService>().ShowInterstitialAd();
                }
            }
        }

        private void OnMapEntryPopupShown(MapEntryPopupShown mapEntry)
        {
            if (_settings.RemoveAds)
            {
                _messenger.Unsubscribe<MapEntryPopupShown>(_popupShownSubscriptionToken);
            }
            else
            {
                // Map popups use the same scheme with larger steps: every 15th popup, or every
                // 30th once anything is purchased.
                var triggerCount = _settings.PurchasedUnlocks.Any() ? 30ul : 15ul;

                if (++_popupShownCounter % triggerCount == 0)
                    Mvx.IoCProvider.Resolve<ICoreService>().ShowInterstitialAd();
            }
        }

        private static void OnNavigationPagePopped(object sender, NavigationEventArgs e)
        {
            if (e.Page != null)
            {
                // The view model is disposed before its page, then a collection is forced to
                // release the popped page promptly.
                if (e.Page is MvxContentPage contentPage)
                    contentPage.ViewModel?.DisposeIfDisposable();

                e.Page.DisposeIfDisposable();
                GC.Collect();
            }
        }

        private static void OnNavigationPagePushed(object sender, NavigationEventArgs e)
        {
            // Hides the back button on every platform except iOS.
            if (Device.RuntimePlatform != "iOS")
                NavigationPage.SetHasBackButton(e.Page, false);

            if (FormsApp.GetCurrentNavigationPage() is NavigationPage navigationPage)
            {
                // Trimming starts only once the stack holds more than 8 pages, so each push beyond
                // that removes one page and keeps the depth near 8 to 9.
                if (navigationPage.StackDepth > 8)
                {
                    var navigation = navigationPage.Navigation;
                    // Takes the first entry of NavigationStack, the bottom-most page, and disposes
                    // its view model and the page before removing it.
                    var oldestPageAfterRoot = navigation.NavigationStack.FirstOrDefault();

                    if (oldestPageAfterRoot != null)
                    {
                        if (oldestPageAfterRoot is MvxContentPage contentPage)
                            contentPage.ViewModel?.DisposeIfDisposable();

                        oldestPageAfterRoot.DisposeIfDisposable();
                        navigation.RemovePage(oldestPageAfterRoot);
                        GC.Collect();
                    }
                }
            }
        }

    }
}
