/*
 * Backs the information screen by exposing version and build flags from the injected services, the
 * special migrations fetched at construction, and commands that navigate, open the browser, clear
 * purchased unlocks or import a ticket zip. All commands are built in the constructor and reach
 * the services through closures or fields. Importing a zip runs
 * OnImportTicketZipFileCommandExecute, which loads the archive and then calls
 * ResetNavigationStack. That method rebuilds the page stack around a loading page while navigation
 * page events are detached.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class InformationViewModel : MvxViewModel
    {
        private const string TranslationProjectUrl = "https://translations.example/spreadsheet/edit";

        private readonly ICoreService _coreService;
        private readonly IVersionService _versionService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Appends " BETA" to the service's version string when the core service reports a beta
        /// build, so a version string X is shown as "X BETA".
        /// </summary>
        public string Version => !IsBeta ? _versionService.GetAppVersion() : _versionService.GetAppVersion() + " BETA";
        public bool CanUseInAppPurchases => _versionService.CanUseInAppPurchases();
        public bool IsBeta => _coreService.IsBetaBuild();

        public SpecialMigration[] SpecialMigrations { get; }
        /// <summary>
        /// False both when the migration service returned null and when it returned an empty array,
        /// so a view can hide the section in either case.
        /// </summary>
        public bool HasSpecialMigrations => SpecialMigrations != null && SpecialMigrations.Any();

        public bool HasTranslationProject => !string.IsNullOrEmpty(TranslationProjectUrl);

        public MvxCommand ShowInAppPurchasesCommand { get; }
        public MvxAsyncCommand ShareAppCommand { get; }
        public MvxAsyncCommand ShowTranslationProjectCommand { get; }
        public MvxCommand ShowMoreFromDeveloperCommand { get; }
        public MvxCommand RemoveInAppPurchasesCommand { get; }
        public MvxAsyncCommand ImportTicketZipFileCommand { get; }
        public MvxCommand<SpecialMigration> SpecialMigrationCommand { get; }
        public MvxCommand SettingsCommand { get; }

        public InformationViewModel(ICoreService coreService, IVersionService versionService, IMigrationService migrationService, IMvxNavigationService navigationService)
        {
            _coreService = coreService;
            _versionService = versionService;
            _navigationService = navigationService;

            // Queried only here, so the list does not change for the lifetime of this instance.
            SpecialMigrations = migrationService.GetSpecialMigrations();

            ShowInAppPurchasesCommand = new MvxCommand(async () => await navigationService.Navigate<InAppPurchasingRootViewModel>());
            ShareAppCommand = new MvxAsyncCommand(async () => await navigationService.Navigate<ShareAppViewModel>());
            ShowTranslationProjectCommand = new MvxAsyncCommand(async () =>
            {
                // The toolbar and control colours come from the application's resource dictionary;
                // each key must exist and hold a Xamarin.Forms Color, otherwise the lookup or the
                // cast throws inside the command.
                await Browser.OpenAsync(TranslationProjectUrl, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Xamarin.Forms.Color)Application.Current.Resources["PrimaryDarkColor"],
                    PreferredControlColor = (System.Drawing.Color)(Xamarin.Forms.Color)Application.Current.Resources["DefaultTextColor"],
                });
            });
            ShowMoreFromDeveloperCommand = new MvxCommand(coreService.LaunchDeveloperSiteUrl);
            RemoveInAppPurchasesCommand = new MvxCommand(() =>
            {
                // Settings and messenger are resolved from the IoC container when the command runs
                // rather than injected through the constructor.
                var appSettings = Mvx.IoCProvider.Resolve<IAppSettings>();
                var purchasedUnlocks = appSettings.PurchasedUnlocks;
                purchasedUnlocks.Clear();
                // The cleared collection is assigned back so the settings setter receives it,
                // instead of relying on the in-place Clear alone.
                appSettings.PurchasedUnlocks = purchasedUnlocks;
                appSettings.RemoveAds = false;

                // Two separate events are published so that subscribers to unlock changes and
                // subscribers to ad removal each refresh their own state.
                var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.UnlocksChanged));
                messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.RemoveAds));
            });
            ImportTicketZipFileCommand = new MvxAsyncCommand(OnImportTicketZipFileCommandExecute);
            // Runs the migration's own delegate; the bound parameter must not be null or the call
            // throws.
            SpecialMigrationCommand = new MvxCommand<SpecialMigration>(x => x.Method());
            SettingsCommand = new MvxCommand(() => navigationService.Navigate<SettingsViewModel>());
        }

        private async Task OnImportTicketZipFileCommandExecute()
        {
            // Any exception from picking, validating or loading the zip is caught and its message
            // shown in an error alert rather than propagating out of the command.
            try
            {
                var file = await FilePicker.PickAsync(new PickOptions { PickerTitle = "Choose ticket zip file", });
                // A cancelled picker yields null, and a path that is empty or no longer exists is
                // skipped silently, leaving navigation untouched.
                if (file != null && !string.IsNullOrEmpty(file.FullPath) && File.Exists(file.FullPath))
                {
                    ZipHelper.LoadDataFromZipFile(file.FullPath);
                    // The stack is rebuilt only after the zip data has been loaded, so the pages
                    // created afterwards start from the imported data.
                    await ResetNavigationStack();
                }
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<IUserDialogs>().Alert(ex.Message,
                    AppResources.AlertDialog_Title_Error,
                    AppResources.AlertDialog_Action_OK);
            }
        }

        private async Task ResetNavigationStack()
        {
            // Navigation page events are detached before pages are pushed and removed, and
            // re-attached at the end, so their handlers do not react to this rebuild.
            AppStart.UnregisterNavigationPageEvents();
            // Cached progress data is dropped so that whatever loads next reads the imported state
            // instead of stale caches.
            DataHelper.ResetProgressRepositoryCaches();

            await _navigationService.Navigate<LoadingContentViewModel>();

            var currentNavigationPage = FormsApp.GetCurrentNavigationPage();
            if (currentNavigationPage != null)
            {
                // Removes the bottom page until only the top page, the loading page just pushed,
                // remains; for example, a stack of Main, Info and Loading loses Main and then
                // Info.
                while (currentNavigationPage.Navigation.NavigationStack.Count > 1)
                {
                    currentNavigationPage.Navigation.RemovePage(currentNavigationPage.Navigation.NavigationStack[0]);
                }
            }

            AppStart.RegisterNavigationPageEvents();
        }
    }
}
