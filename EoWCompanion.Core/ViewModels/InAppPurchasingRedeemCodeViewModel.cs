/*
 * Page for redeeming a promotion code. RedeemCodeCommand opens the platform store's redeem page in
 * the system browser with the entered Code. When the view appears again after such an attempt, it
 * runs the inherited RestoreCommand so the host recomputes purchase states. It lists no products,
 * so all base-class hooks and event handlers are empty and the start hooks never abort.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingRedeemCodeViewModel : InAppPurchasingBaseViewModel
    {
        /// <summary>
        /// Set once the browser has been opened and never cleared here, so every later appearance
        /// of the view runs a restore.
        /// </summary>
        private bool _triedToRedeemCode;
        
        #region Props

        private string _code;
        public string Code
        {
            get => _code;
            set
            {
                // Ordinal comparison means only an exact character-for-character change raises
                // PropertyChanged.
                if (string.Equals(_code, value, StringComparison.Ordinal))
                    return;

                _code = value;
                RaisePropertyChanged();
            }
        }
        
        private MvxCommand _redeemCodeCommand;
        public MvxCommand RedeemCodeCommand
        {
            get => _redeemCodeCommand;
            set
            {
                if (Equals(_redeemCodeCommand, value))
                    return;

                _redeemCodeCommand = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Ctor

        public InAppPurchasingRedeemCodeViewModel(IMvxMessenger messenger, IUserDialogs userDialogs, IInAppPurchaseService purchaseService) : base(messenger, userDialogs, purchaseService)
        {
            RedeemCodeCommand = new MvxCommand(OnRedeemCodeCommandExecute);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if (_triedToRedeemCode)
            {
                // Not awaited. The restore runs through the base command's progress dialog and
                // error publishing.
                RestoreCommand.ExecuteAsync();
            }
        }
        #endregion

        #region Methods
        
        private void OnRedeemCodeCommandExecute()
        {
            // The Apple redeem URL is the default on every platform except Android, which gets the
            // Play Store URL. Code is appended as entered.
            var uri = "https://apps.apple.com/redeem?code=" + Code;
            if (Device.RuntimePlatform == Device.Android)
                uri = "https://play.google.com/redeem?code=" + Code;

            _triedToRedeemCode = true;
            // Toolbar and control colours are read by key from the application's resource
            // dictionary.
            Browser.OpenAsync(uri, new BrowserLaunchOptions {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = (Color)Application.Current.Resources["PrimaryDarkColor"],
                PreferredControlColor = (Color)Application.Current.Resources["DefaultTextColor"]
            });
        }

        protected override void PurchaseStatesUpdated()
        {
        }

        protected override void HandleInAppPurchaseResponse(InAppPurchaseResponse response)
        {
        }

        protected override void HandleErrorMessage()
        {
        }

        /// <summary>
        /// Returning abort = false with an empty message lets the base command go straight to the
        /// service call.
        /// </summary>
        protected override Task OnPurchaseStarted(PurchasableProduct product, out bool abort, out string message)
        {
            abort = false;
            message = string.Empty;
            return Task.FromResult(true);
        }

        protected override Task OnPurchaseFinished(PurchasableProduct product)
        {
            return Task.FromResult(true);
        }

        protected override Task OnRestoreStarted(out bool abort, out string message)
        {
            abort = false;
            message = string.Empty;
            return Task.FromResult(true);
        }

        protected override Task OnRestoreFinished()
        {
            return Task.FromResult(true);
        }
        #endregion
    }
}
