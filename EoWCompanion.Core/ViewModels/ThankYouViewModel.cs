/*
 * Backs a thank-you screen with three commands: one opens the share-app screen, one opens the
 * translation project page in a browser, and one closes the screen. Showing the view marks the
 * screen as opened in the app settings.
 */
using EoWCompanion.Core.Model.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class ThankYouViewModel : MvxViewModel
    {
        private readonly IAppSettings _settings;

        public MvxAsyncCommand ShareAppCommand { get; }

        public MvxAsyncCommand ShowTranslationProjectCommand { get; }

        public MvxCommand CloseCommand { get; }

        public ThankYouViewModel(IAppSettings settings, IMvxNavigationService navigationService)
        {
            _settings = settings;

            ShareAppCommand = new MvxAsyncCommand(async () =>
            {
                await navigationService.Navigate<ShareAppViewModel>();
            });

            ShowTranslationProjectCommand = new MvxAsyncCommand(async () =>
            {
                var url = "https://docs.google.com/spreadsheets/d/TRANSLATION_SHEET_ID/edit?usp=sharing";
                // The browser opens in the system-preferred mode and uses theme colors read from
                // the Forms application resources. Both resource keys must exist and hold Color
                // values, or the casts throw.
                await Browser.OpenAsync(url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (Color)Application.Current.Resources["PrimaryDarkColor"],
                    PreferredControlColor = (Color)Application.Current.Resources["DefaultTextColor"],
                });
            });

            CloseCommand = new MvxCommand(() => navigationService.Close(this));
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Set on every appearance, not only the first; this code only ever sets the flag to
            // true.
            _settings.ThankYouOpenedOnce = true;
        }
    }
}
