/*
 * Loads the terms of service for the current language from bundled legal resources and exposes its
 * body HTML as Content. Accepting records the choice in settings and closes this view model.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace EoWCompanion.Core.ViewModels
{
    public class TermsOfServiceViewModel : MvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private IAppSettings _settings;

        public TermsOfServiceViewModel(IAppSettings settings, IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
            _settings = settings;
            AcceptTermsCommand = new MvxAsyncCommand(OnAcceptTermsCommandExecute);
        }

        private string _content;
        public string Content
        {
            get => _content;
            private set
            {
                if (String.Equals(_content, value, StringComparison.Ordinal))
                {
                    return;
                }

                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        public MvxAsyncCommand AcceptTermsCommand { get; }

        public override void Prepare()
        {
            // Tries a language-prefixed resource first, such as "de.TermsOfService" for German,
            // then falls back to the plain name. Any %AppName% placeholder is replaced with the
            // app's name.
            var resource = GetContent($"{CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower()}.TermsOfService");
            resource = !string.IsNullOrEmpty(resource) ? resource : GetContent("TermsOfService");
            resource = resource?.Replace("%AppName%", AppInfo.Name);

            if (!string.IsNullOrEmpty(resource))
            {
                // Keeps only the text between the body tags, so "<html><body>Hi</body></html>"
                // becomes "Hi". If neither resource exists, Content stays null.
                if (resource.Contains("<body>"))
                {
                    resource = resource.Substring(resource.IndexOf("<body>", StringComparison.Ordinal) + "<body>".Length);
                }
                if (resource.Contains("</body>"))
                {
                    resource = resource.Substring(0, resource.IndexOf("</body>", StringComparison.Ordinal));
                }

                Content = resource;
            }
        }

        private async Task OnAcceptTermsCommandExecute()
        {
            // Because the flag is set before Close, it stays stored even if navigation throws.
            _settings.TermsOfServiceAccepted = true;
            await _navigationService.Close(this);
        }

        private string GetContent(string file)
        {
            // A missing resource yields null, which Prepare treats as not found. Disposing the
            // reader after reading also disposes the stream.
            var stream = ResourceAccess.GetLegalStreamForName(file);
            if (stream == null)
            {
                return null;
            }

            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
