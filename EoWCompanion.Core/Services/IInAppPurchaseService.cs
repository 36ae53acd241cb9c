/*
 * Contract for in-app purchases: list the purchasable products, buy one by identifier, and restore
 * an earlier unlock, optionally silently or from the subscription page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Services
{
    public interface IInAppPurchaseService
    {
        Task<IEnumerable<PurchasableProduct>> GetAllAvailableProductsAsync();

        Task PurchaseAsync(string identifier);

        Task RestoreUnlockAsync(bool silent = false, bool isSubscriptionPage = false);
    }
}
