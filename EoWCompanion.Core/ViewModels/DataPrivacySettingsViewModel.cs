/*
 * Lets the user confirm privacy choices: saving marks the dialog as shown, writes the four
 * permission flags, registers privacy services and then closes the screen.
 */
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class DataPrivacySettingsViewModel : MvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly ICoreService _coreService;

        public IAppSettings Settings { get; }

        public MvxAsyncCommand SaveSettingsCommand { get; }

        public DataPrivacySettingsViewModel(IAppSettings settings, IMvxNavigationService navigationService, ICoreService coreService)
        {
            _navigationService = navigationService;
            _coreService = coreService;

            Settings = settings;

            SaveSettingsCommand = new MvxAsyncCommand(OnSaveSettingsCommandExecute);
        }
        private async Task OnSaveSettingsCommandExecute()
        {
            Settings.DataPrivacySettingsShown = true;

            // Each flag is given its current value again, which runs its IAppSettings setter once
            // more.
            Settings.AllowPersonalizedAds = Settings.AllowPersonalizedAds;
            Settings.AllowAnalyticsTracking = Settings.AllowAnalyticsTracking;
            Settings.AllowCrashesTracking = Settings.AllowCrashesTracking;
            Settings.AllowPushMessages = Settings.AllowPushMessages;
            // Registration happens after the flags are written, so it sees the choices just saved.
            _coreService.RegisterPrivacyServices();

            await _navigationService.Close(this);
        }
    }
}
