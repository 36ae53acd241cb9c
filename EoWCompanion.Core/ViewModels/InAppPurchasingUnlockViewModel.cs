/*
 * Offers the host view model's unlock products through the shared purchase flow of the base class
 * and adds no behavior of its own. Each hook is either empty or lets purchases and restores go
 * ahead with no message.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Services;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.ViewModels
{
    public class InAppPurchasingUnlockViewModel : InAppPurchasingBaseViewModel
    {
        /// <summary>
        /// Read from the host on every access rather than stored here, so it follows the host's
        /// current unlock products.
        /// </summary>
        public PurchasableProduct[] Products { get => HostViewModel.UnlockProducts; }

        public InAppPurchasingUnlockViewModel(
            IMvxMessenger messenger,
            IUserDialogs userDialogs,
            IInAppPurchaseService purchaseService) : base(messenger, userDialogs, purchaseService)
        {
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
        /// Never aborts and supplies an empty message, so purchases start without any precondition;
        /// the restore hook below behaves the same way.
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
    }
}
