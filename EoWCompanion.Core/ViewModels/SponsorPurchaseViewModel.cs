/*
 * Gives the purchase page its own view model type without adding behaviour, passing all six
 * injected services unchanged to InAppPurchasingViewModel.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Services;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.ViewModels
{
    public class SponsorPurchaseViewModel : InAppPurchasingViewModel
    {
        /// <summary>
        /// The constructor exists only so dependency injection can supply the base class's
        /// services.
        /// </summary>
        public SponsorPurchaseViewModel(
            IMvxMessenger messenger,
            IUserDialogs userDialogs,
            IAppSettings settings,
            ICoreService coreService,
            IInAppPurchaseService purchaseService,
            IHttpClientService httpClientService)
            : base(messenger, userDialogs, settings, coreService, purchaseService, httpClientService)
        {
        }
    }
}
