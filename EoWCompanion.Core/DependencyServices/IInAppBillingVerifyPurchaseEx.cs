/*
 * Declares purchase operations: verifying a purchase, adding purchases to the settings' unlock
 * data, restoring cross-app unlocks, and finishing a purchase by identifier.
 */
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Settings;
using Plugin.InAppBilling;

namespace EoWCompanion.Core.DependencyServices
{
    public interface IInAppBillingVerifyPurchaseEx
    {
        Task<bool> VerifyPurchase(InAppBillingPurchase purchase);

        void AddToUnlockVerifyData(IAppSettings settings, InAppBillingPurchase[] purchases);

        Task<bool> RestoreCrossAppUnlocks(bool silent);

        Task PurchaseDone(string identifier, bool unlock);
    }
}
