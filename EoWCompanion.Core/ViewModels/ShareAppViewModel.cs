/*
 * Builds the app's share link by formatting the identifier from the ICoreService registered in the
 * MvvmCross IoC container into a metadata template, and exposes it to the view. The URL is
 * recomputed on every read, and it is used in three ways: copied to the clipboard, passed to the
 * platform share sheet through Xamarin.Essentials, or left by closing the view through the
 * navigation service.
 */
using System;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using ResourcesAppResources = EoWCompanion.Core.Resources.AppResources;

namespace EoWCompanion.Core.ViewModels
{
    public class ShareAppViewModel : MvxViewModel
    {
        public static string StaticShareUrl
        {
            // Resolves ICoreService on every get, so the IoC container must be set up before the
            // first read; the identifier fills the template's first placeholder.
            get => string.Format(Metadata.ShareAppUrlTemplate, Mvx.IoCProvider!.Resolve<ICoreService>().GetIdentifier());
        }

        public string ShareUrl
        {
            get => StaticShareUrl;
            set
            {
                // Compares ordinally with the freshly computed URL and, when different, only
                // raises a change notification so bindings re-read it; the assigned value is not
                // stored.
                if (string.Equals(ShareUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                RaisePropertyChanged(nameof(ShareUrl));
            }
        }

        public MvxAsyncCommand CopyUrlCommand { get; }

        public MvxAsyncCommand ShareNowCommand { get; }

        public MvxCommand CloseCommand { get; }

        public ShareAppViewModel(IMvxNavigationService navigationService)
        {
            CopyUrlCommand = new MvxAsyncCommand(OnCopyUrlCommandExecute);

            ShareNowCommand = new MvxAsyncCommand(OnShareNowCommandExecute);

            // The close task is discarded because MvxCommand takes a synchronous action.
            CloseCommand = new MvxCommand(() => _ = navigationService.Close(this));
        }

        private async Task OnCopyUrlCommandExecute()
        {
            await Clipboard.SetTextAsync(ShareUrl);
        }

        private async Task OnShareNowCommandExecute()
        {
            // Title, Subject and Text all use the same resource string, while Uri carries the
            // link.
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = ShareUrl,
                Title = ResourcesAppResources.ShareAppViewModel_ShareMessage_Title,
                Subject = ResourcesAppResources.ShareAppViewModel_ShareMessage_Title,
                Text = ResourcesAppResources.ShareAppViewModel_ShareMessage_Title
            });
        }
    }
}
