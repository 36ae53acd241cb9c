/*
 * Backs the settings screen: it exposes the persisted app settings as display strings and bindable
 * toggles, and offers commands that open action sheets, confirmations and other pages. Most
 * commands follow the same path. They build an ActionSheetConfig, add one entry per allowed
 * choice, and let the chosen callback write to Settings, raise the matching Current… property and
 * log the change. Choices that affect the whole UI (language, theme, mode, save slot) then rebuild
 * the navigation stack so that pages are recreated. Message subscriptions for purchase results and
 * errors exist only between ViewAppeared and ViewDisappeared, and Dispose releases them along with
 * the shared progress dialog.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using AppResources = EoWCompanion.Core.Resources.AppResources;

namespace EoWCompanion.Core.ViewModels
{
    /// <summary>
    /// Implements IDisposable so that the progress dialog created in the constructor and any live
    /// messenger tokens can be released.
    /// </summary>
    public class SettingsViewModel : MvxViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// NLog logger for this class, used to record each settings change and any restore failure.
        /// </summary>
        readonly ILogger _logger;
        readonly IMvxMessenger _messenger;
        readonly IUserDialogs _userDialogs;
        readonly ICoreService _coreService;
        readonly IInAppPurchaseService _purchaseService;
        readonly ICloudSyncService _cloudSyncService;
        readonly IMvxNavigationService _navigationService;
        readonly IMapDatabaseRepository _mapDatabaseRepository;
        readonly IMapEntryDatabaseRepository _mapEntryDatabaseRepository;
        readonly IModeDatabaseRepository _modeDatabaseRepository;

        /// <summary>
        /// One progress dialog is created in the constructor and reused. OnRestoreCommandExecute
        /// changes its title before showing it.
        /// </summary>
        readonly IProgressDialog _progressDialog;
        (string Message, DateTime Timestamp)? _lastMessageAndTime = null;

        /// <summary>
        /// Tokens are assigned in ViewAppeared and unsubscribed in ViewDisappeared. They stay null
        /// until the view first appears, which is why Dispose uses null-conditional calls.
        /// </summary>
        MvxSubscriptionToken _inAppPurchaseResponseSubscriptionToken;
        MvxSubscriptionToken _errorMessageSubscriptionToken;

        #endregion
        #region Properties

        public string Version { get; }

        public IAppSettings Settings { get; }

        /// <summary>
        /// Shows the current UI culture's native name. " (partial)" is appended when its language
        /// is not in the fully supported list.
        /// </summary>
        public string CurrentLanguage
        {
            get
            {
                // Only the two-letter language is compared, so "de-DE" and "de-AT" both match an
                // entry "de".
                var cultureIsSupported = EoWCompanion.Resources.Metadata.FullySupportedLanguages.Contains(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                return $"{CultureInfo.CurrentCulture.NativeName}{(cultureIsSupported ? "" : " (partial)")}";
            }
        }

        public string CurrentAppTheme
        {
            // The label resource key is built from the enum name; for example, theme Default reads
            // "Theme_Default_Name".
            get => AppResources.ResourceManager.GetString($"Theme_{Settings.SelectedAppTheme}_Name");
        }

        public string CurrentActiveMode
        {
            // Resolves the stored mode key to its display name through the mode repository.
            get => _modeDatabaseRepository.GetByKey(Settings.ActiveMode).Name;
        }

        public string CurrentActiveSaveSlot
        {
            get => string.Format(AppResources.SettingsViewModel_SaveSlotText, Settings.ActiveSaveSlot);
        }

        /// <summary>
        /// Treats MapInteraction as bit flags and joins the localized name of every enum member
        /// whose bits are all set in the stored value.
        /// </summary>
        public string CurrentMapInteraction
        {
            get
            {
                var interactions = new List<string>();
                var currentInteractions = Settings.MapInteraction;
                foreach (MapInteraction interaction in Enum.GetValues(typeof(MapInteraction)).Cast<MapInteraction>())
                {
                    // Example: a stored value of SingleTap|LongTap gives the SingleTap and LongTap
                    // names joined by ", ", in enum declaration order.
                    if ((currentInteractions & interaction) == interaction)
                    {
                        interactions.Add(AppResources.ResourceManager.GetString($"MapInteraction_{interaction}_Name"));
                    }
                }

                return string.Join(", ", interactions);
            }
        }

        public string CurrentMapLevelSelector
        {
            get => AppResources.ResourceManager.GetString($"MapLevelSelector_{Settings.MapLevelSelector}_Name");
        }

        /// <summary>
        /// Same flag-decoding as CurrentMapInteraction, applied to the add-user-marker setting.
        /// </summary>
        public string CurrentAddUserMarkerAction
        {
            get
            {
                var interactions = new List<string>();
                var currentInteractions = Settings.AddUserMarkerAction;
                foreach (MapInteraction interaction in Enum.GetValues(typeof(MapInteraction)).Cast<MapInteraction>())
                {
                    if ((currentInteractions & interaction) == interaction)
                    {
                        interactions.Add(AppResources.ResourceManager.GetString($"MapInteraction_{interaction}_Name"));
                    }
                }

                return string.Join(", ", interactions);
            }
        }

        /// <summary>
        /// Persists the choice and forwards it to the core service. Nothing happens when the value
        /// is unchanged.
        /// </summary>
        public bool KeepScreenActive
        {
            get => Settings.KeepScreenActive;
            set
            {
                if (KeepScreenActive != value)
                {
                    Settings.KeepScreenActive = value;
                    // The core service receives the new value immediately, so the screen-sleep
                    // behaviour changes without a restart.
                    _coreService.DisableSleepmode(value);
                    RaisePropertyChanged();
                }
            }
        }

        public bool SupportCloudSync => _cloudSyncService.SupportCloudSync;

        /// <summary>
        /// A change is persisted at once, but the alert tells the user it takes effect only after a
        /// restart.
        /// </summary>
        public bool RenderMapWithGPU
        {
            get => Settings.RenderMapWithGPU;
            set
            {
                if (Settings.RenderMapWithGPU != value)
                {
                    Settings.RenderMapWithGPU = value;

                    _userDialogs.Alert(
                        AppResources.AlertDialog_Message_RestartRequiredGeneric,
                        AppResources.AlertDialog_Title_RestartRequired,
                        AppResources.AlertDialog_Action_OK);
                }

                // Raised even when the value did not change, so the bound switch is refreshed on
                // every assignment.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Percent format with no decimals in the current culture; for example, 1.2 becomes "120 %"
        /// or "120%" depending on the culture.
        /// </summary>
        public string CurrentFlowColumnWidth => Settings.FlowColumnWidth.ToString("P0");

        public MvxCommand OpenSystemSettingsCommand { get; }

        public MvxCommand ChooseLanguageCommand { get; }

        public MvxCommand ChooseThemeCommand { get; }

        public MvxCommand ChangeAppIconCommand { get; }

        public MvxCommand ChangeActiveModeCommand { get; }

        public MvxCommand ChangeActiveSaveSlotCommand { get; }

        public MvxCommand ChangeMapInteractionCommand { get; }

        public MvxCommand ChangeMapLevelSelectorCommand { get; }

        public MvxCommand ChangeAddUserMarkerActionCommand { get; }

        public MvxCommand ChooseFlowColumnWidthCommand { get; }

        public MvxCommand ModeSaveSyncCommand { get; }

        public MvxCommand CrossPlatformSyncCommand { get; }

        public MvxCommand ExportImportCommand { get; }

        public MvxCommand ShowInAppPurchasesCommand { get; }

        public MvxAsyncCommand RestorePurchasesCommand { get; }

        public MvxAsyncCommand DeleteMapDataCommand { get; }

        public MvxCommand DeleteUserMarkersCommand { get; }

        public MvxCommand DeleteProgressDataCommand { get; }

        public MvxCommand ShowDataPrivacySettingsCommand { get; }

        public MvxAsyncCommand ShowContactCommand { get; }

        public MvxCommand ShowUsedSoftwareCommand { get; }

        public MvxCommand ShowTermsOfServiceCommand { get; }

        public MvxCommand ShowPrivacyPolicyCommand { get; }

        public MvxCommand ShowImprintCommand { get; }

        #endregion

        /// <summary>
        /// All collaborators come from dependency injection. The version string and settings are
        /// captured once, and every command is created here so bindings see them from the start.
        /// </summary>
        public SettingsViewModel(IMvxMessenger messenger, IUserDialogs userDialogs, IAppSettings appSettings, ICoreService coreService,
            IVersionService versionService, IInAppPurchaseService purchaseService, ICloudSyncService cloudSyncService, IMvxNavigationService navigationService,
            IMapDatabaseRepository mapDatabaseRepository, IMapEntryDatabaseRepository mapEntryDatabaseRepository, IModeDatabaseRepository modeDatabaseRepository)
        {
            _logger = LogManager.GetCurrentClassLogger();
            _messenger = messenger;
            _userDialogs = userDialogs;
            _coreService = coreService;
            _purchaseService = purchaseService;
            _cloudSyncService = cloudSyncService;
            _navigationService = navigationService;
            _mapDatabaseRepository = mapDatabaseRepository;
            _mapEntryDatabaseRepository = mapEntryDatabaseRepository;
            _modeDatabaseRepository = modeDatabaseRepository;

            // Indeterminate and not auto-shown. It is only shown explicitly during a purchase
            // restore.
            _progressDialog = _userDialogs.Progress(new ProgressDialogConfig
            {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false
            });

            Version = versionService.GetAppVersion();
            Settings = appSettings;

            // Opens the operating system's settings page for this app through the core service.
            OpenSystemSettingsCommand = new MvxCommand(() => { _coreService.OpenAppSettings(); });

            ChooseLanguageCommand = new MvxCommand(OnChooseLanguageCommandExecute);

            ChooseThemeCommand = new MvxCommand(OnChooseThemeCommandExecute);

            ChangeAppIconCommand = new MvxCommand(OnChangeAppIconCommandExecute);

            ChangeActiveModeCommand = new MvxCommand(OnChangeActiveModeCommandExecute);

            ChangeActiveSaveSlotCommand = new MvxCommand(OnChangeActiveSaveSlotCommandExecute);

            ChangeMapInteractionCommand = new MvxCommand(OnChangeMapInteractionCommandExecute);

            ChangeMapLevelSelectorCommand = new MvxCommand(OnChangeMapLevelSelectorCommandExecute);

            ChangeAddUserMarkerActionCommand = new MvxCommand(OnChangeAddUserMarkerActionCommandExecute);

            ChooseFlowColumnWidthCommand = new MvxCommand(OnChooseFlowColumnWidthCommandExecute);

            // The sync and export pages receive this view model as their navigation parameter.
            ModeSaveSyncCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<ModeSaveSyncViewModel, SettingsViewModel>(this);
            });

            CrossPlatformSyncCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<CrossPlatformSyncViewModel, SettingsViewModel>(this);
            });

            ExportImportCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<ExportImportDataViewModel, SettingsViewModel>(this);
            });

            // Navigates without a parameter, as do the privacy-settings and used-software
            // commands.
            ShowInAppPurchasesCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<InAppPurchasingRootViewModel>();
            });

            RestorePurchasesCommand = new MvxAsyncCommand(OnRestoreCommandExecute);

            DeleteMapDataCommand = new MvxAsyncCommand(OnDeleteMapDataCommandExecute);

            DeleteUserMarkersCommand = new MvxCommand(OnDeleteUserMarkersCommandExecute);

            DeleteProgressDataCommand = new MvxCommand(OnDeleteProgressDataCommandExecute);

            ShowDataPrivacySettingsCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<DataPrivacySettingsViewModel>();
            });

            // Opens the contact page in the system-preferred browser, with the toolbar and
            // controls coloured from the current theme's resources.
            ShowContactCommand = new MvxAsyncCommand(async () =>
            {
                var url = "https://app-vendor.example/contact/";
                // Each colour is read as a Xamarin.Forms Color from the application resources and
                // then converted to System.Drawing.Color, the type BrowserLaunchOptions expects.
                var options = new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryDarkColor"],
                    PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["DefaultTextColor"]
                };

                await Browser.OpenAsync(url, options);
            });

            ShowUsedSoftwareCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<UsedSoftwareViewModel>();
            });

            // The legal page receives a two-element array: the localized title first, then the key
            // naming the content to show. The privacy and imprint commands use the same shape.
            ShowTermsOfServiceCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<LegalContentViewModel, string[]>(new string[]{
                    AppResources.ViewCell_TermsOfService, "TermsOfService" });
            });

            ShowPrivacyPolicyCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<LegalContentViewModel, string[]>(new string[]{
                    AppResources.ViewCell_PrivacyPolicy, "PrivacyPolicy" });
            });

            ShowImprintCommand = new MvxCommand(() =>
            {
                navigationService.Navigate<LegalContentViewModel, string[]>(new string[]{
                    AppResources.ViewCell_Imprint, "Imprint" });
            });
        }

        #region Overrides

        /// <summary>
        /// Refreshes the Settings binding each time the view shows, so values changed on other
        /// pages appear. It then subscribes to purchase results and errors on the main thread for
        /// as long as the view is visible.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            RaisePropertyChanged(nameof(Settings));
            // A purchase response is shown as an alert unless the same message was already shown
            // less than five seconds earlier.
            _inAppPurchaseResponseSubscriptionToken = _messenger.SubscribeOnMainThread<InAppPurchaseResponse>((response) =>
            {
                // Example: message "A" shown at t=0 and received again at t=3s is suppressed. At
                // t=6s, or if the text differs, it is shown again. The timestamp is only updated
                // when an alert is actually shown.
                if (!_lastMessageAndTime.HasValue || _lastMessageAndTime?.Message != response.Message || _lastMessageAndTime?.Timestamp == null || (DateTime.Now - _lastMessageAndTime?.Timestamp)?.TotalSeconds > 5)
                {
                    // The alert is fired without awaiting. Success uses the state title and
                    // failure uses the error title.
                    _ = _userDialogs.AlertAsync(response.Message, (response.Success ? AppResources.AlertDialog_Title_State : AppResources.AlertDialog_Title_Error), AppResources.AlertDialog_Action_OK);
                    _lastMessageAndTime = (response.Message, DateTime.Now);
                }
            });
            // Every ErrorMessage is shown as an error alert, including those published by
            // OnRestoreCommandExecute.
            _errorMessageSubscriptionToken = _messenger.SubscribeOnMainThread<ErrorMessage>((error) =>
                 {
                     _ = _userDialogs.AlertAsync(error.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                 });
        }

        /// <summary>
        /// Unsubscribes both tokens before the base call, so no alert is raised for a page that is
        /// no longer visible.
        /// </summary>
        public override void ViewDisappeared()
        {
            _messenger.Unsubscribe<InAppPurchaseResponse>(_inAppPurchaseResponseSubscriptionToken);
            _messenger.Unsubscribe<ErrorMessage>(_errorMessageSubscriptionToken);

            base.ViewDisappeared();
        }

        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// Lists fully supported languages first, then partially supported ones, each group sorted
        /// by native name. Each entry applies its culture through GetLanguageEntry.
        /// </summary>
        void OnChooseLanguageCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_ChooseLanguage };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // Each language code from the metadata is turned into a CultureInfo so that it can be
            // shown and sorted by its native name.
            var fullySupportedLanguages =
                from lang in EoWCompanion.Resources.Metadata.FullySupportedLanguages
                select new CultureInfo(lang);

            foreach (var cultureInfo in fullySupportedLanguages.OrderBy(lang => lang.NativeName))
            {
                GetLanguageEntry(actionSheetConfig, cultureInfo, false);
            }

            var partialSupportedLanguages =
                from lang in EoWCompanion.Resources.Metadata.PartialSupportedLanguages
                select new CultureInfo(lang);

            // Partially supported languages are added after the full ones and receive the
            // "[partial]" suffix.
            foreach (var cultureInfo in partialSupportedLanguages.OrderBy(lang => lang.NativeName))
            {
                GetLanguageEntry(actionSheetConfig, cultureInfo, true);
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Collects the themes the user may pick. Free themes are always included. Count-gated
        /// themes are included when the number of purchased unlocks reaches their threshold, and
        /// specifically gated themes when their unlock id was purchased.
        /// </summary>
        void OnChooseThemeCommandExecute()
        {
            var themes = new List<EoWCompanion.Resources.Theme>();
            themes.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppThemesFree);
            // Example: a theme with threshold 2 appears once PurchasedUnlocks holds at least two
            // entries of any kind.
            themes.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppThemesWithUnlockRequirement.Where(p => p.Value <= Settings.PurchasedUnlocks.Count()).Select(p => p.Key));
            // Here the dictionary value is a specific unlock id that must itself be present in
            // PurchasedUnlocks.
            themes.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppThemesWithSpecificUnlockRequirement.Where(p => Settings.PurchasedUnlocks.Contains(p.Value)).Select(p => p.Key));

            // With no alternative theme available, the user gets the function-locked alert and no
            // sheet, not even one offering only Default.
            if (!themes.Any())
            {
                _userDialogs.Alert(AppResources.AlertDialog_Message_FunctionLocked, AppResources.AlertDialog_Title_FunctionLocked, AppResources.AlertDialog_Action_OK);
                return;
            }

            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_ChooseTheme };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // Default is always the first entry, so the user can go back from any alternative
            // theme.
            actionSheetConfig.Add(AppResources.Theme_Default_Name, () => { ApplySelectedTheme(EoWCompanion.Resources.Theme.Default); });

            // The UWPInspired theme is offered only when running on iOS. Every other theme is
            // offered on all platforms.
            foreach (var theme in themes.Where(theme => theme != EoWCompanion.Resources.Theme.UWPInspired || Device.RuntimePlatform == "iOS"))
            {
                actionSheetConfig.Add(AppResources.ResourceManager.GetString($"Theme_{theme}_Name"), () => { ApplySelectedTheme(theme); });
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Builds the icon list with the same three-tier unlock rules as
        /// OnChooseThemeCommandExecute. Each icon string doubles as the resource key for its label.
        /// </summary>
        void OnChangeAppIconCommandExecute()
        {
            var possibleIcons = new List<string>();
            possibleIcons.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppIconsFree);
            possibleIcons.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppIconsWithUnlockRequirement.Where(p => p.Value <= Settings.PurchasedUnlocks.Count()).Select(p => p.Key));
            possibleIcons.AddRange(EoWCompanion.Resources.Metadata.AlternativeAppIconsWithSpecificUnlockRequirement.Where(p => Settings.PurchasedUnlocks.Contains(p.Value)).Select(p => p.Key));

            if (!possibleIcons.Any())
            {
                _userDialogs.Alert(AppResources.AlertDialog_Message_FunctionLocked, AppResources.AlertDialog_Title_FunctionLocked, AppResources.AlertDialog_Action_OK);
                return;
            }

            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_ChangeAppIcon };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // Passing null to SetAppIcon selects the default icon.
            actionSheetConfig.Add(AppResources.Icon_Default, () => { _coreService.SetAppIcon(null); });

            foreach (var icon in possibleIcons)
            {
                // The loop variable is captured per iteration by the foreach, so each entry sets
                // its own icon.
                actionSheetConfig.Add(AppResources.ResourceManager.GetString(icon), () => { _coreService.SetAppIcon(icon); });
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Offers every mode from the repository except those still locked. Purchased unlocks of
        /// the form "mode:&lt;key&gt;" remove &lt;key&gt; from the default locked set.
        /// </summary>
        void OnChangeActiveModeCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_ActiveMode };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // The locked set is a fresh collection from the metadata and is reduced here, once per
            // purchased mode unlock.
            var lockedModes = EoWCompanion.Resources.Metadata.GetDefaultLockedModes();
            // Split with a limit of 2 keeps everything after the first colon; for example,
            // "mode:a:b" yields "a:b". An unlock of exactly "mode" yields "mode" itself.
            foreach (var targetMode in Settings.PurchasedUnlocks.Where(u => u.StartsWith("mode")).Select(u => u.Split(new char[] { ':' }, 2).Last()))
            {
                lockedModes.RemoveWhere(m => m == targetMode);
            }

            // Modes missing from the repository are never listed, whatever the unlocks say.
            foreach (var mode in _modeDatabaseRepository.GetAll().Where(m => !lockedModes.Contains(m.Key)))
            {
                actionSheetConfig.Add(mode.Name, () => SelectMode(mode.Key));
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Offers save slots 1..N. N is the highest purchased "saveslots:&lt;n&gt;" value, and
        /// never less than 3.
        /// </summary>
        void OnChangeActiveSaveSlotCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_ActiveSaveSlot };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // An unlock whose suffix is not an integer counts as 0. Example: ["saveslots:5",
            // "saveslots:x"] gives [5, 0].
            var saveSlotsPurchased = Settings.PurchasedUnlocks.Where(u => u.StartsWith("saveslots")).Select(u => int.TryParse(u.Replace("saveslots:", string.Empty), out int result) ? result : 0).ToList();

            var numberOfPossibleSaveSlots = saveSlotsPurchased.Any() ? saveSlotsPurchased.Max() : 3; // default of 3 save slots if the resource is not purchased

            // Purchases below 3, or unparsable ones, still leave the three base slots available.
            if (numberOfPossibleSaveSlots < 3)
            {
                numberOfPossibleSaveSlots = 3;
            }

            // Example: a maximum purchase of 5 yields entries for slots 1 to 5. The loop index is
            // copied into slot so that each closure keeps its own number.
            for (int i = 1; i <= numberOfPossibleSaveSlots; i++)
            {
                int slot = i;
                actionSheetConfig.Add(string.Format(AppResources.SettingsViewModel_SaveSlotText, slot), () => SelectSaveSlot(slot));
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Reuses the shared tap-type sheet, writing to the MapInteraction setting.
        /// </summary>
        void OnChangeMapInteractionCommandExecute()
        {
            MapInteractionDialog(MapInteractionDialogSetter, AppResources.ViewCell_MapInteraction);
        }

        /// <summary>
        /// Offers the fixed set of level-selector placements, plus None. Each entry stores its enum
        /// value through InvokeAction.
        /// </summary>
        void OnChangeMapLevelSelectorCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_MapLevelSelector };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            actionSheetConfig.Add(AppResources.MapLevelSelector_LeftBoth_Name, () => InvokeAction(MapLevelSelector.LeftBoth));
            actionSheetConfig.Add(AppResources.MapLevelSelector_LeftIcon_Name, () => InvokeAction(MapLevelSelector.LeftIcon));
            actionSheetConfig.Add(AppResources.MapLevelSelector_LeftButtons_Name, () => InvokeAction(MapLevelSelector.LeftButtons));
            actionSheetConfig.Add(AppResources.MapLevelSelector_RightBoth_Name, () => InvokeAction(MapLevelSelector.RightBoth));
            actionSheetConfig.Add(AppResources.MapLevelSelector_RightIcon_Name, () => InvokeAction(MapLevelSelector.RightIcon));
            actionSheetConfig.Add(AppResources.MapLevelSelector_RightButtons_Name, () => InvokeAction(MapLevelSelector.RightButtons));
            actionSheetConfig.Add(AppResources.MapLevelSelector_None_Name, () => InvokeAction(MapLevelSelector.None));

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Reuses the shared tap-type sheet, writing to the AddUserMarkerAction setting.
        /// </summary>
        void OnChangeAddUserMarkerActionCommandExecute()
        {
            MapInteractionDialog(MapInteractionDialogAddUserMarkerActionSetter, AppResources.ViewCell_AddUserMarkerAction);
        }

        /// <summary>
        /// Offers column widths stepping down from 150% by 10% while above 85%.
        /// </summary>
        void OnChooseFlowColumnWidthCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_FlowColumnWidth };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // Trace: 1.5, 1.4, 1.3, 1.2, 1.1, 1.0 and 0.9 are accepted, and about 0.8 ends the
            // loop. That makes seven entries; the P0 label rounds away any float drift.
            for (float width = 1.5f; width > 0.85f; width = width - 0.1f)
            {
                var innerWidth = width; // copy required due to closure
                actionSheetConfig.Add(width.ToString("P0"), () => ApplySelectedColumnWidth(innerWidth));
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Restores previous purchases while showing the progress dialog. Any exception is logged
        /// and republished as an ErrorMessage, which the ViewAppeared subscription shows as an
        /// alert.
        /// </summary>
        async Task OnRestoreCommandExecute()
        {
            try
            {
                // The shared dialog is retitled before showing, because its title is otherwise the
                // generic loading text.
                _progressDialog.Title = AppResources.ProgressDialog_RestoringPurchases;
                _progressDialog.Show();

                await _purchaseService.RestoreUnlockAsync(false, false);
            }
            catch (Exception ex)
            {
                // The error is only reported, not rethrown, so the async command always completes
                // normally.
                _logger.Error(ex);
                _messenger.Publish(new ErrorMessage(this, ex.Message, ex));
            }
            finally
            {
                // Runs on success and on failure. The IsShowing check leaves the dialog alone when
                // Show was never reached.
                if (_progressDialog.IsShowing)
                {
                    _progressDialog.Hide();
                }
            }
        }

        /// <summary>
        /// Offers deletion of downloaded maps grouped by download tag, listing only tags that have
        /// at least one downloaded map. With none downloaded, it shows an error alert instead of a
        /// sheet.
        /// </summary>
        async Task OnDeleteMapDataCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_DeleteMapData };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // AvailableMaps holds the file names of maps currently downloaded. A tag qualifies
            // when some map in the repository carries that tag and has its file in this list.
            var availableMaps = Settings.MapSettings.AvailableMaps;
            var allMaps = (await _mapDatabaseRepository.GetAllAsync()).ToArray();

            var possibleTags = _mapDatabaseRepository.GetAllDownloadTags().Where(tag => availableMaps.Any(a => allMaps.Any(m => m.Tag == tag && m.File == a))).ToList();

            // "Delete all" appears only when two or more tags qualify. It passes every map from
            // the repository, not just the downloaded ones.
            if (possibleTags.Count > 1)
            {
                actionSheetConfig.Add(AppResources.ActionSheet_DeleteAll, async () =>
                {
                    await DeleteMapsByDownloadTags(allMaps.ToArray());
                });
            }

            // Each qualifying tag gets an entry labelled by the resource "DB_MAPS_<tag>_TAG",
            // which deletes all repository maps with that tag.
            foreach (var tag in possibleTags)
            {
                actionSheetConfig.Add(AppResources.ResourceManager.GetString($"DB_MAPS_{tag}_TAG"), async () =>
                {
                    await DeleteMapsByDownloadTags(allMaps.Where(m => m.Tag == tag).ToArray());
                });
            }

            // The sheet is built before this check, but it is only shown when there is something
            // to delete.
            if (possibleTags.Any())
            {
                _ = _userDialogs.ActionSheet(actionSheetConfig);
            }
            else
            {
                _userDialogs.Alert(AppResources.AlertDialog_Message_NoMapDownloaded, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
            }
        }

        /// <summary>
        /// Offers deletion of all user markers or of a single one. The marker list is read once,
        /// when the command runs.
        /// </summary>
        void OnDeleteUserMarkersCommandExecute()
        {
            var userEntries = _mapEntryDatabaseRepository.GetUserEntries().ToArray();

            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_DeleteUserMarkers };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            // Shared by both kinds of entry: it removes each given entry from the repository, then
            // logs once.
            Action<IEnumerable<MapEntry>> deleteAction = (entries) =>
            {
                foreach (var entry in entries)
                {
                    _mapEntryDatabaseRepository.RemoveUserEntry(entry);
                }

                _logger.Info($"Deleted user markers");
            };

            // The destructive "Delete all" entry is added even when there are no user markers; in
            // that case it only writes the log line.
            actionSheetConfig.SetDestructive(AppResources.ActionSheet_DeleteAll, () => deleteAction(userEntries));

            foreach (var entry in userEntries)
            {
                actionSheetConfig.Add(entry.Name, () => deleteAction(new[] { entry }));
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Offers "Delete all" over every progress key, plus one entry per key that currently holds
        /// data for the active mode and save slot. Each choice goes through DeleteProgressData,
        /// which asks for confirmation.
        /// </summary>
        void OnDeleteProgressDataCommandExecute()
        {
            var actionSheetConfig = new ActionSheetConfig { Title = AppResources.ViewCell_DeleteProgressData };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            actionSheetConfig.SetDestructive(AppResources.ActionSheet_DeleteAll, async () => await DeleteProgressData(CloudSyncKeys.AllProgressKeys));

            // Filtering runs lazily when the foreach enumerates it, reading the stored JSON for
            // each key.
            var possibleDeletions = CloudSyncKeys.AllProgressKeys.Where(i => CloudSyncKeyHasProgressData(i));

            foreach (var identifier in possibleDeletions)
            {
                // ResourceManager.GetString returns null for a missing key, so the raw identifier
                // serves as the fallback label.
                actionSheetConfig.Add(AppResources.ResourceManager.GetString($"ActionSheet_Delete{identifier}") ?? identifier, async () => await DeleteProgressData(new string[] { identifier }));
            }

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Reports whether a progress key holds data for the active scope. The stored JSON is
        /// nested by mode, then slot, according to the key's membership in ModeFilteredKeys and
        /// SlotFilteredKeys.
        /// </summary>
        bool CloudSyncKeyHasProgressData(string identifier)
        {
            var cloudSyncKey = Settings.GetValueForCloudSyncKey(identifier);
            // A key with no stored value, or an empty one, counts as having no data.
            if (string.IsNullOrEmpty(cloudSyncKey))
            {
                return false;
            }

            var progressJObject = JObject.Parse(cloudSyncKey);

            // Mode and slot: {mode: {slot: data}}. Mode only: {mode: data}. Slot only: {slot:
            // data}. Neither: the whole object is the data.
            if (CloudSyncKeys.ModeFilteredKeys.Contains(identifier))
            {
                if (CloudSyncKeys.SlotFilteredKeys.Contains(identifier))
                {
                    if (progressJObject.ContainsKey(Settings.ActiveMode))
                    {
                        // Example: ActiveMode "m", slot 2, value {"m":{"2":{"x":1}}} gives true.
                        // {"m":{"2":{}}} gives false, because an empty object prints as "{}".
                        if (progressJObject[Settings.ActiveMode] is JObject modeJObject && modeJObject.ContainsKey(Settings.ActiveSaveSlot.ToString()))
                        {
                            return modeJObject[Settings.ActiveSaveSlot.ToString()]?.ToString() != "{}";
                        }
                    }
                }
                else
                {
                    // A mode entry counts as having data when its text is anything other than
                    // "{}".
                    if (progressJObject.TryGetValue(Settings.ActiveMode, out var modeJObject))
                    {
                        return modeJObject.ToString() != "{}";
                    }
                }
            }
            else if (CloudSyncKeys.SlotFilteredKeys.Contains(identifier))
            {
                // Slot-only keys store slots at the top level, keyed by the slot number as text.
                if (progressJObject.ContainsKey(Settings.ActiveSaveSlot.ToString()))
                {
                    return progressJObject[Settings.ActiveSaveSlot.ToString()]?.ToString() != "{}";
                }
            }
            else
            {
                // Keys with neither filter have data unless the whole object is empty.
                return progressJObject.ToString() != "{}";
            }

            // Reached when the active mode or slot key is missing at its expected level.
            return false;
        }

        /// <summary>
        /// Persists the theme, applies it through the theme service and rebuilds the navigation
        /// stack so pages are recreated. On Android the user is also told that a restart is
        /// required.
        /// </summary>
        void ApplySelectedTheme(EoWCompanion.Resources.Theme theme)
        {
            Settings.SelectedAppTheme = theme;
            _logger.Info($"Set theme to: {theme}");

            // The theme service is resolved from the IoC container at call time rather than
            // injected.
            var themeService = Mvx.IoCProvider.Resolve<IThemeService>();
            themeService.ApplyTheme(theme, false);

            ResetNavigationStack();

            if (Device.RuntimePlatform == "Android")
            {
                _userDialogs.Alert(AppResources.AlertDialog_Message_RestartRequiredGeneric, AppResources.AlertDialog_Title_RestartRequired, AppResources.AlertDialog_Action_OK);
            }
        }

        /// <summary>
        /// Switches the active mode, then clears progress caches, because stored progress is split
        /// per mode and slot. It rebuilds the pages and refreshes the device search index where the
        /// platform supports one.
        /// </summary>
        void SelectMode(string mode)
        {
            Settings.ActiveMode = mode;
            RaisePropertyChanged(nameof(CurrentActiveMode));
            _logger.Info($"Set active mode to: {mode}");

            // Must follow the settings write, so that reloaded progress is read for the newly
            // active mode.
            DataHelper.ResetProgressRepositoryCaches();
            ResetNavigationStack();

            if (_coreService.IsFeatureAvailable(Feature.DeviceSearchIndex))
            {
                _coreService.UpdateDeviceSearchIndex();
            }
        }

        /// <summary>
        /// Same sequence as SelectMode for the save slot, without the search-index update.
        /// </summary>
        void SelectSaveSlot(int slot)
        {
            Settings.ActiveSaveSlot = slot;
            RaisePropertyChanged(nameof(CurrentActiveSaveSlot));
            _logger.Info($"Set active save slot to: {slot}");

            DataHelper.ResetProgressRepositoryCaches();
            ResetNavigationStack();
        }

        /// <summary>
        /// Stores the chosen level-selector placement and refreshes its label.
        /// </summary>
        void InvokeAction(MapLevelSelector selector)
        {
            Settings.MapLevelSelector = selector;
            RaisePropertyChanged(nameof(CurrentMapLevelSelector));
            _logger.Info($"Set map level selector to: {selector}");
        }

        /// <summary>
        /// Stores the chosen column width and refreshes its percent label.
        /// </summary>
        void ApplySelectedColumnWidth(float width)
        {
            Settings.FlowColumnWidth = width;
            RaisePropertyChanged(nameof(CurrentFlowColumnWidth));
        }

        /// <summary>
        /// Asks for confirmation, then deletes the local map database for each map file. It drops
        /// those files from AvailableMaps and announces the change through the messenger. A null or
        /// empty array does nothing.
        /// </summary>
        async Task DeleteMapsByDownloadTags(Map[] mapsToDelete)
        {
            if (mapsToDelete?.Length > 0)
            {
                var confirmed = await _userDialogs.ConfirmAsync(AppResources.AlertDialog_Message_DeleteMapData, AppResources.AlertDialog_Title_SecurityQuestion, AppResources.AlertDialog_Action_Yes, AppResources.AlertDialog_Action_No);
                if (confirmed)
                {
                    // The map settings object is read once, changed in place in the loop, and then
                    // assigned back.
                    var mapSettings = Settings.MapSettings;

                    var sqLiteService = Mvx.IoCProvider.Resolve<ISQLiteService>();

                    _logger.Info($"Delete downloaded maps: {string.Join(", ", mapsToDelete.Select(m => m.File))}");
                    foreach (var map in mapsToDelete)
                    {
                        // Deletion is attempted for every given map. Removing a file not listed in
                        // AvailableMaps returns false, and that result is ignored.
                        sqLiteService.DeleteDatabase(Database.Map, map.File);
                        _ = mapSettings.AvailableMaps.Remove(map.File);
                    }

                    // The changed object is written back through the MapSettings setter.
                    Settings.MapSettings = mapSettings;

                    // Published after all deletions, so listeners see the final set of downloaded
                    // maps.
                    _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.DownloadedMapsChanged));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, with wording that depends on cloud sync being on. Then, for each
        /// key, it empties only the part of the progress JSON for the active mode and save slot,
        /// saves it, and pushes "{}" to the cloud. A null or empty array does nothing.
        /// </summary>
        async Task DeleteProgressData(string[] identifiers)
        {
            if (identifiers?.Length > 0)
            {
                var message = Settings.UseCloudSync ? AppResources.AlertDialog_Message_DeleteProgressDataWithCloud : AppResources.AlertDialog_Message_DeleteProgressDataWithoutCloud;
                var confirmed = await _userDialogs.ConfirmAsync(message, AppResources.AlertDialog_Title_SecurityQuestion, AppResources.AlertDialog_Action_Yes, AppResources.AlertDialog_Action_No);
                if (confirmed)
                {
                    _logger.Info($"Delete progress data for: {string.Join(", ", identifiers)}");

                    foreach (var key in identifiers)
                    {
                        var valueJson = Settings.GetValueForCloudSyncKey(key);
                        // A missing value is stored as "{}", so the key exists afterwards.
                        if (string.IsNullOrEmpty(valueJson))
                        {
                            Settings.SetValueForCloudSyncKey(key, "{}");
                            UpdateCloudProgress(key, "{}");
                        }
                        else
                        {
                            // Uses the same nesting rules as CloudSyncKeyHasProgressData. Data for
                            // other modes and slots is kept.
                            var progressJObject = JObject.Parse(valueJson);
                            if (CloudSyncKeys.ModeFilteredKeys.Contains(key))
                            {
                                if (CloudSyncKeys.SlotFilteredKeys.Contains(key))
                                {
                                    if (progressJObject.ContainsKey(Settings.ActiveMode))
                                    {
                                        if (progressJObject[Settings.ActiveMode] is JObject modeJObject && modeJObject.ContainsKey(Settings.ActiveSaveSlot.ToString()))
                                        {
                                            // Example: {"m":{"1":{..},"2":{..}}} with mode "m" and
                                            // slot 2 becomes {"m":{"1":{..},"2":{}}}.
                                            modeJObject[Settings.ActiveSaveSlot.ToString()] = JToken.Parse("{}");
                                        }
                                    }
                                }
                                else
                                {
                                    if (progressJObject.ContainsKey(Settings.ActiveMode))
                                    {
                                        // Replaces the whole active-mode entry with an empty
                                        // object. Other modes remain.
                                        progressJObject[Settings.ActiveMode] = JToken.Parse("{}");
                                    }
                                }
                            }
                            else if (CloudSyncKeys.SlotFilteredKeys.Contains(key))
                            {
                                if (progressJObject.ContainsKey(Settings.ActiveSaveSlot.ToString()))
                                {
                                    // Only the active slot's entry is emptied. When it is absent,
                                    // the JSON is saved unchanged.
                                    progressJObject[Settings.ActiveSaveSlot.ToString()] = JToken.Parse("{}");
                                }
                            }
                            else
                            {
                                // Keys with neither filter are cleared completely.
                                progressJObject = JObject.Parse("{}");
                            }

                            // The JSON is saved even when no branch changed it. The cloud always
                            // receives "{}" for the active mode and slot.
                            Settings.SetValueForCloudSyncKey(key, progressJObject.ToString());
                            UpdateCloudProgress(key, "{}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one language entry to the sheet. Choosing it persists the culture name, switches
        /// the platform locale and the resource culture, and rebuilds the pages so that they reload
        /// their strings.
        /// </summary>
        void GetLanguageEntry(ActionSheetConfig actionSheetConfig, CultureInfo cultureInfo, bool isPartial)
        {
            // Partial languages are marked "[partial]" here, while CurrentLanguage marks them "
            // (partial)".
            var cultureItemDisplay = !isPartial ? cultureInfo.NativeName : $"{cultureInfo.NativeName} [partial]";

            actionSheetConfig.Add(cultureItemDisplay, () =>
            {
                Settings.SelectedLanguage = cultureInfo.ToString();
                _logger.Info($"Set language to: {cultureInfo}");

                // A new CultureInfo is created from the stored name and shared by the locale
                // service and the resources.
                var newCulture = new CultureInfo(cultureInfo.ToString());

                var localizeService = Mvx.IoCProvider.Resolve<ILocalizeService>();
                // The locale service is resolved from the IoC container when the entry is chosen.
                localizeService.SetLocale(newCulture);

                AppResources.Culture = newCulture; // set the RESX for resource localization
                // Pages are rebuilt only after the resource culture changes, so the recreated
                // pages pick up the new strings.
                ResetNavigationStack();
            });
        }

        /// <summary>
        /// Shared sheet for the two tap-type settings. Each entry passes exactly one MapInteraction
        /// to the given setter, so a choice replaces any combination stored earlier.
        /// </summary>
        void MapInteractionDialog(Action<MapInteraction> setMapInteraction, string title)
        {
            var actionSheetConfig = new ActionSheetConfig { Title = title };
            actionSheetConfig.SetCancel(AppResources.AlertDialog_Action_Cancel);

            actionSheetConfig.Add(AppResources.MapInteraction_SingleTap_Name, () => { setMapInteraction(MapInteraction.SingleTap); });
            actionSheetConfig.Add(AppResources.MapInteraction_DoubleTap_Name, () => { setMapInteraction(MapInteraction.DoubleTap); });
            actionSheetConfig.Add(AppResources.MapInteraction_LongTap_Name, () => { setMapInteraction(MapInteraction.LongTap); });

            _ = _userDialogs.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Stores the chosen map interaction and refreshes its label.
        /// </summary>
        void MapInteractionDialogSetter(MapInteraction interaction)
        {
            Settings.MapInteraction = interaction;
            RaisePropertyChanged(nameof(CurrentMapInteraction));
            _logger.Info($"Set map interaction to: {interaction}");
        }

        /// <summary>
        /// Stores the chosen add-marker interaction and refreshes its label.
        /// </summary>
        void MapInteractionDialogAddUserMarkerActionSetter(MapInteraction interaction)
        {
            Settings.AddUserMarkerAction = interaction;
            RaisePropertyChanged(nameof(CurrentAddUserMarkerAction));
            _logger.Info($"Set user marker add action command to: {interaction}");
        }

        /// <summary>
        /// Rebuilds navigation as master-detail, master and then settings, and removes every page
        /// below the top one, so the settings page ends up as the only page in the current stack.
        /// Page events are detached during the rebuild and reattached afterwards.
        /// </summary>
        void ResetNavigationStack()
        {
            AppStart.UnregisterNavigationPageEvents();
            // The three navigations are started in order and not awaited.
            _navigationService.Navigate<MasterDetailViewModel>();
            _navigationService.Navigate<MasterViewModel>();
            _navigationService.Navigate<SettingsViewModel>();

            var navigationPage = FormsApp.GetCurrentNavigationPage();
            if (navigationPage != null)
            {
                // Repeatedly removing the bottom page leaves exactly one page. If no navigation
                // page exists, the trimming is skipped.
                while (navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    navigationPage.Navigation.RemovePage(navigationPage.Navigation.NavigationStack[0]);
                }
            }

            // Reattached after trimming, so the removals happen while the handlers are detached.
            AppStart.RegisterNavigationPageEvents();
        }

        /// <summary>
        /// Pushes one progress value to the cloud for the active mode and slot, stamped with the
        /// current Unix time. This happens only when the platform supports cloud sync and the user
        /// has enabled it.
        /// </summary>
        void UpdateCloudProgress(string cloudSyncKey, string progressData)
        {
            if (_cloudSyncService.SupportCloudSync && Settings.UseCloudSync)
            {
                _cloudSyncService.StoreCloudRecord(cloudSyncKey, Settings.ActiveMode, Settings.ActiveSaveSlot, progressData, TimestampHelper.GetCurrentUnixTimestamp());
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Releases the progress dialog and both subscription tokens. Null-conditional calls cover
        /// tokens that were never assigned because the view never appeared.
        /// </summary>
        public void Dispose()
        {
            _progressDialog?.Dispose();
            _inAppPurchaseResponseSubscriptionToken?.Dispose();
            _errorMessageSubscriptionToken?.Dispose();
        }

        #endregion Public Methods
    }
}
