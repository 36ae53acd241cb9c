// Verifies purchases with the store (Google Play): a purchase counts only when the store holds it, paid, under the same token. No key is used or made.
using System.Linq;
using System.Threading.Tasks;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Settings;

using Plugin.InAppBilling;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.InAppBillingVerifyPurchase))]

namespace EoWCompanion.Droid.DependencyServices
{
    public class InAppBillingVerifyPurchase : IInAppBillingVerifyPurchaseEx
    {
        /// <summary>
        /// Checks both in-app purchases and subscriptions the store currently holds. Restored
        /// counts as paid.
        /// </summary>
        public async Task<bool> VerifyPurchase(InAppBillingPurchase purchase)
        {
            if (purchase == null || string.IsNullOrEmpty(purchase.PurchaseToken))
            {
                return false;
            }

            var held = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).Concat(await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription));
            return held.Any(p => p.ProductId == purchase.ProductId && p.PurchaseToken == purchase.PurchaseToken && (p.State == PurchaseState.Purchased || p.State == PurchaseState.Restored));
        }

        // Keeps the token of each restored purchase by its product, to verify the unlock by again.
        public void AddToUnlockVerifyData(IAppSettings settings, InAppBillingPurchase[] purchases)
        {
            var data = settings.UnlockVerifyData;
            // A null array adds nothing. A later purchase of the same product replaces the earlier
            // token.
            foreach (var purchase in purchases ?? new InAppBillingPurchase[0])
            {
                data[purchase.ProductId] = purchase.PurchaseToken;
            }

            // The dictionary is written back through the setter even when unchanged.
            settings.UnlockVerifyData = data;
        }

        // Unlocks bought in the maker's other apps: no other app of the maker is on the phone.
        public Task<bool> RestoreCrossAppUnlocks(bool silent)
        {
            return Task.FromResult(false);
        }

        public Task PurchaseDone(string identifier, bool unlock)
        {
            return Task.CompletedTask;
        }
    }
}
