/*
 * Wraps the platform billing plugin for listing products, buying them, restoring past purchases
 * and turning store purchases into app unlocks. Each public method that talks to the store first
 * checks the version service, then connects to the billing implementation itself and disconnects
 * in a finally block. Outcomes go out as InAppPurchaseResponse messages on the messenger rather
 * than as return values; only the product list and MarkProductAsPurchased return data. Purchases
 * left with a pending payment are recorded in _settings.OpenPurchases, and restore or
 * AcknowledgeConsumeOpenPurchases later finish them. MarkProductAsPurchased maps a product id to
 * unlock entries and writes them into settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Resources;
using MvvmCross.Plugin.Messenger;
using NLog;
using Plugin.InAppBilling;
using Xamarin.Forms;

namespace EoWCompanion.Core.Services
{
    /// <summary>
    /// The connection is opened and closed within each store operation, so the public methods don't
    /// depend on being called in any order. Only MarkProductAsPurchased works without a store
    /// connection.
    /// </summary>
    public class InAppPurchaseService : IInAppPurchaseService
    {
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        private readonly IAppSettings _settings;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Checks each fresh purchase before it is honoured. It also receives the restored purchase
        /// list, performs cross-app restores and is told when a product has been handled.
        /// </summary>
        private readonly IInAppBillingVerifyPurchaseEx _verifyPurchase;
        private readonly IVersionService _versionService;

        private (string Message, DateTime Time) _lastMessageAndTime;

        public InAppPurchaseService(IAppSettings settings, IMvxMessenger messenger, IInAppBillingVerifyPurchaseEx verifyPurchase,
            IVersionService versionService)
        {
            _settings = settings;
            _messenger = messenger;
            _verifyPurchase = verifyPurchase;
            _versionService = versionService;
        }

        /// <summary>
        /// Callers must handle two empty outcomes: an empty sequence when in-app purchases aren't
        /// allowed, and null (with an error message published) when the store can't be reached or
        /// throws a billing exception.
        /// </summary>
        public async Task<IEnumerable<PurchasableProduct>> GetAllAvailableProductsAsync()
        {
            if (!_versionService.CanUseInAppPurchases())
            {
                return Enumerable.Empty<PurchasableProduct>();
            }

            try
            {
                if (!await InAppBillingPlatformWrapper.Implementation.ConnectAsync(true))
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorConnectingStore));
                    return null;
                }

                var purchases = new List<InAppBillingProduct>();

                // In-app and subscription products are queried under separate item types. Except
                // removes the subscription ids and any duplicates. Example: all ids {a, b, s} and
                // subscription ids {s} give onlyInApp {a, b}, and s is queried separately as a
                // subscription.
                var onlyInApp = Metadata.InAppPurchaseAllProductIdentifiers
                    .Except(Metadata.InAppPurchaseSubscriptionProductIdentifiers).ToArray();
                var subscriptions = Metadata.InAppPurchaseSubscriptionProductIdentifiers;

                // Each query runs only when its id list is non-empty, so the store is never asked
                // about zero products.
                if (onlyInApp.Any())
                {
                    purchases.AddRange(await InAppBillingPlatformWrapper.Implementation.GetProductInfoAsync(ItemType.InAppPurchase, onlyInApp));
                }

                if (subscriptions.Any())
                {
                    purchases.AddRange(await InAppBillingPlatformWrapper.Implementation.GetProductInfoAsync(ItemType.Subscription,
                        Metadata.InAppPurchaseSubscriptionProductIdentifiers));
                }

                // Select is lazy, so this projection runs when the caller enumerates it, after the
                // finally block has disconnected. It only reads the list already fetched and the
                // Metadata id sets. The tip and subscription flags come from membership in those
                // sets.
                return purchases.Select(p => new PurchasableProduct(p.ProductId, p.LocalizedPrice, p.CurrencyCode,
                    p.MicrosPrice, Metadata.InAppPurchaseTipProductIdentifiers.Contains(p.ProductId), Metadata.InAppPurchaseSubscriptionProductIdentifiers.Contains(p.ProductId)));
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                _logger.Error(purchaseEx);
                _messenger.Publish(new InAppPurchaseResponse(this, false, purchaseEx.Message));
                return null;
            }
            finally
            {
                // Runs on every exit from the try, including the early return after a failed
                // connect.
                await InAppBillingPlatformWrapper.Implementation.DisconnectAsync();
            }
        }

        /// <summary>
        /// Consumable ids take the consume path; all other ids, subscriptions included, go through
        /// PurchaseDefaultAsync.
        /// </summary>
        public async Task PurchaseAsync(string identifier)
        {
            if (!_versionService.CanUseInAppPurchases())
            {
                return;
            }

            if (Metadata.InAppPurchaseConsumableProductIdentifiers.Contains(identifier))
            {
                await PurchaseConsumableAsync(identifier);
            }
            else
            {
                await PurchaseDefaultAsync(identifier);
            }
        }

        /// <summary>
        /// Handles non-consumables and subscriptions: buy, verify, fall back to already-owned
        /// purchases, record a pending payment, finalize outside iOS, then unlock. Every failure
        /// publishes a response and returns early.
        /// </summary>
        private async Task PurchaseDefaultAsync(string identifier)
        {
            try
            {
                if (!await InAppBillingPlatformWrapper.Implementation.ConnectAsync(true))
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorConnectingStore));
                    return;
                }

                // The same item type is used for the purchase and for the fallback lookup, so a
                // subscription is looked up only among subscription purchases.
                var itemType = Metadata.InAppPurchaseSubscriptionProductIdentifiers.Contains(identifier) ? ItemType.Subscription : ItemType.InAppPurchase;
                var purchase = await InAppBillingPlatformWrapper.Implementation.PurchaseAsync(identifier, itemType);

                if (purchase != null)
                {
                    // A purchase that fails verification is treated the same as no purchase and
                    // drops into the fallback lookup below.
                    if (!await _verifyPurchase.VerifyPurchase(purchase))
                    {
                        purchase = null;
                    }
                }

                if (purchase == null)
                {
                    // Waits a random 500 to 1999 ms, since Random.Next excludes its upper bound.
                    // It then looks for an existing purchase of the same product. A purchase found
                    // this way is not passed through VerifyPurchase again.
                    await Task.Delay(new Random().Next(500, 2000));

                    var purchases = await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(itemType);
                    // The null-conditional covers a null list from the store, which ends in the
                    // same error as finding no match.
                    purchase = purchases?.FirstOrDefault(p => p.ProductId == identifier);

                    if (purchase == null)
                    {
                        _messenger.Publish(new InAppPurchaseResponse(this, false,
                            AppResources.InAppPurchase_ErrorPurchasingProduct));
                        return;
                    }
                }

                // The id is added to the set read from _settings.OpenPurchases so a later restore
                // or acknowledge run can finish it. This method doesn't assign the property back.
                // No finalize or unlock happens for a pending payment.
                if (purchase.State == PurchaseState.PaymentPending)
                {
                    var openPurchases = _settings.OpenPurchases;
                    if (!openPurchases.Contains(identifier))
                    {
                        openPurchases.Add(identifier);
                    }

                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorPaymentPending));
                    return;
                }

                // Outside iOS the purchase must be finalized. It counts only if
                // FinalizePurchaseAsync returns an entry for this purchase token with success set.
                // On iOS this step is skipped.
                if (Device.RuntimePlatform != Device.iOS)
                {
                    var finalize = await InAppBillingPlatformWrapper.Implementation.FinalizePurchaseAsync(purchase.PurchaseToken);
                    // A null result from FinalizePurchaseAsync becomes false through ?? false and
                    // is reported as a purchase error.
                    if (!(finalize?.FirstOrDefault(r => r.purchaseToken == purchase.PurchaseToken).success ?? false))
                    {
                        _messenger.Publish(new InAppPurchaseResponse(this, false,
                            AppResources.InAppPurchase_ErrorPurchasingProduct));
                        return;
                    }
                }

                // Only Purchased and Restored unlock; any other state falls through to the generic
                // error below. The success message depends on MarkProductAsPurchased returning
                // true.
                if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
                {
                    var status = await MarkProductAsPurchased(identifier);
                    _messenger.Publish(status
                        ? new InAppPurchaseResponse(this, true, AppResources.InAppPurchase_PurchaseSuccessful)
                        : new InAppPurchaseResponse(this, false, AppResources.InAppPurchase_ErrorPurchaseActivation));
                    return;
                }

                _messenger.Publish(new InAppPurchaseResponse(this, false, AppResources.InAppPurchase_ErrorPurchasingProduct));
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                _logger.Error(purchaseEx);
                _messenger.Publish(new InAppPurchaseResponse(this, false, purchaseEx.Message));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                throw;
            }
            finally
            {
                await InAppBillingPlatformWrapper.Implementation.DisconnectAsync();
            }
        }

        /// <summary>
        /// Unlike PurchaseDefaultAsync, this has no fallback lookup of existing purchases. It
        /// consumes the item instead of finalizing it, and it reports success whatever
        /// MarkProductAsPurchased returns.
        /// </summary>
        private async Task PurchaseConsumableAsync(string identifier)
        {
            try
            {
                if (!await InAppBillingPlatformWrapper.Implementation.ConnectAsync(true))
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorConnectingStore));
                    return;
                }

                var purchase = await InAppBillingPlatformWrapper.Implementation.PurchaseAsync(identifier, ItemType.InAppPurchase);

                if (purchase != null)
                {
                    if (!await _verifyPurchase.VerifyPurchase(purchase))
                    {
                        purchase = null;
                    }
                }

                if (purchase == null)
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorPurchasingProduct));
                    return;
                }

                if (purchase.State == PurchaseState.PaymentPending)
                {
                    var openPurchases = _settings.OpenPurchases;
                    if (!openPurchases.Contains(identifier))
                    {
                        openPurchases.Add(identifier);
                    }

                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorPaymentPending));
                    return;
                }

                if (Device.RuntimePlatform != Device.iOS)
                {
                    // Outside iOS a failed consume is reported as an activation error, and the
                    // product is not marked as purchased.
                    if (!await InAppBillingPlatformWrapper.Implementation.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken))
                    {
                        _messenger.Publish(new InAppPurchaseResponse(this, false,
                            AppResources.InAppPurchase_ErrorPurchaseActivation));
                        return;
                    }
                }

                if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
                {
                    // The result is ignored; the success message below is published either way.
                    await MarkProductAsPurchased(identifier);
                }
                else
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false, AppResources.InAppPurchase_ErrorPurchasingProduct));
                    return;
                }

                _messenger.Publish(new InAppPurchaseResponse(this, true, AppResources.InAppPurchase_PurchaseSuccessful));
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                _logger.Error(purchaseEx);
                _messenger.Publish(new InAppPurchaseResponse(this, false, purchaseEx.Message));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                throw;
            }
            finally
            {
                await InAppBillingPlatformWrapper.Implementation.DisconnectAsync();
            }
        }

        /// <summary>
        /// With silent set, only success messages are suppressed; a failed restore still publishes
        /// its error. isSubscriptionPage only adds an iOS subscription hint to error texts.
        /// </summary>
        public async Task RestoreUnlockAsync(bool silent, bool isSubscriptionPage = false)
        {
            try
            {
                if (!_versionService.CanUseInAppPurchases())
                {
                    return;
                }

                if (!await InAppBillingPlatformWrapper.Implementation.ConnectAsync(true))
                {
                    _messenger.Publish(new InAppPurchaseResponse(this, false,
                        AppResources.InAppPurchase_ErrorConnectingStore));
                    return;
                }

                // Merges in-app and subscription purchases. If the in-app query yields null, the
                // subscription result is used alone, or null if that is null too.
                var purchases = (await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.InAppPurchase))?.ToArray();
                purchases = (purchases != null ? purchases.Concat(await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.Subscription)) : (await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.Subscription))?.ToArray())?.ToArray();

                if (purchases != null)
                {
                    // Keeps Purchased, Purchasing, Restored and Unknown states and sorts newest
                    // first. It then groups every subscription product under one shared key, so
                    // only the newest subscription survives, while each other product keeps its
                    // newest purchase. Example: subscription s1 older than s2, plus product a
                    // bought twice, leaves s2 and the newer a.
                    purchases = purchases.Where(p => p.State == PurchaseState.Purchased ||
                                                     p.State == PurchaseState.Purchasing || p.State == PurchaseState.Restored ||
                                                     p.State == PurchaseState.Unknown)
                        .OrderByDescending(p => p.TransactionDateUtc).GroupBy(p =>
                            Metadata.InAppPurchaseSubscriptionProductIdentifiers
                                .Contains(p.ProductId)
                                ? ItemType.Subscription.ToString()
                                : p.ProductId)
                        .Select(g => g.First()).ToArray();
                }

                // Gets the filtered array, which may be null. Purchasing and Unknown entries reach
                // only this call; the unlock loop below ignores them.
                _verifyPurchase.AddToUnlockVerifyData(_settings, purchases);

                var status = false;

                // Any exception from the cross-app restore is swallowed. On success the status is
                // set, but with no store purchases the no-purchases error below is still published
                // after the success message.
                try
                {
                    if (await _verifyPurchase.RestoreCrossAppUnlocks(true))
                    {
                        status = true;
                        if (purchases == null || !purchases.Any())
                        {
                            if (!silent)
                            {
                                _messenger.Publish(new InAppPurchaseResponse(this, true, AppResources.InAppPurchase_RestoreSuccessful));
                            }
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                // No store purchases always publishes an error, even with silent set. On iOS from
                // the subscription page, a second hint line is appended.
                if (purchases == null || !purchases.Any())
                {
                    var message = new StringBuilder();
                    message.AppendLine(AppResources.InAppPurchase_ErrorRestoringProducts);

                    if (isSubscriptionPage && Device.RuntimePlatform == Device.iOS)
                    {
                        message.AppendLine(Environment.NewLine);
                        message.AppendLine(AppResources.InAppPurchase_ErrorSubscriptionRestore);
                    }

                    _messenger.Publish(new InAppPurchaseResponse(this, false, message.ToString()));
                    return;
                }

                // Pending ids are finished before the unlock loop, and a change here counts as a
                // successful restore.
                var openPurchases = _settings.OpenPurchases;
                if (openPurchases.Any())
                {
                    var changes = await AcknowledgeConsumeOpenPurchases(purchases, openPurchases);
                    if (changes)
                    {
                        status = true;
                    }
                }

                // Every Purchased or Restored entry is marked. One product that yields a true
                // result makes the whole restore succeed.
                foreach (var purchase in purchases.Where(p => p.State == PurchaseState.Purchased || p.State == PurchaseState.Restored))
                {
                    if (await MarkProductAsPurchased(purchase.ProductId))
                    {
                        status = true;
                    }
                }

                // Publishes unless the run was silent and succeeded. Not silent gives success or
                // error; silent with no success still gives the error.
                if (!silent || !status)
                {
                    var message = "";
                    if (status)
                    {
                        message = AppResources.InAppPurchase_RestoreSuccessful;
                    }
                    else
                    {
                        var resultText = new StringBuilder();
                        resultText.AppendLine(AppResources.InAppPurchase_ErrorRestoreActivation);

                        if (isSubscriptionPage && Device.RuntimePlatform == Device.iOS)
                        {
                            resultText.AppendLine(Environment.NewLine);
                            resultText.AppendLine(AppResources.InAppPurchase_ErrorSubscriptionRestore);
                        }

                        message = resultText.ToString();
                    }

                    _messenger.Publish(new InAppPurchaseResponse(this, status, message));
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                _logger.Error(purchaseEx);
                _messenger.Publish(new InAppPurchaseResponse(this, false, purchaseEx.Message));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                throw;
            }
            finally
            {
                await InAppBillingPlatformWrapper.Implementation.DisconnectAsync();
            }
        }

        /// <summary>
        /// Returns before connecting when no open ids exist; that return sits outside the try, so
        /// no disconnect runs. A failed connect returns without any message, unlike the other entry
        /// points.
        /// </summary>
        public async Task AcknowledgeConsumeOpenPurchases()
        {
            var openPurchases = _settings.OpenPurchases;
            if (!openPurchases.Any())
            {
                return;
            }

            try
            {
                if (!_versionService.CanUseInAppPurchases())
                {
                    return;
                }

                if (!await InAppBillingPlatformWrapper.Implementation.ConnectAsync(true))
                {
                    return;
                }

                var purchases = (await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.InAppPurchase))?.ToArray();
                purchases = (purchases != null ? purchases.Concat(await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.Subscription)) : (await InAppBillingPlatformWrapper.Implementation.GetPurchasesAsync(ItemType.Subscription))?.ToArray())?.ToArray();

                if (purchases != null && purchases.Any())
                {
                    await AcknowledgeConsumeOpenPurchases(purchases, openPurchases);
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                _logger.Error(purchaseEx);
                _messenger.Publish(new InAppPurchaseResponse(this, false, purchaseEx.Message));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                throw;
            }
            finally
            {
                await InAppBillingPlatformWrapper.Implementation.DisconnectAsync();
            }
        }

        /// <summary>
        /// Returns true when the id is mapped and at least one entry was handled, or, for an
        /// unmapped id, when it is a tip product. A mapped id with an empty list returns false.
        /// PurchaseDone is called on both paths when invokePurchaseDone is set.
        /// </summary>
        public async Task<bool> MarkProductAsPurchased(string identifier, bool unlock = true, bool invokePurchaseDone = true)
        {
            var unlockDict = Metadata.InAppPurchaseUnlockMapping;

            if (unlockDict.ContainsKey(identifier))
            {
                var purchasedUnlocks = _settings.PurchasedUnlocks;

                var newUnlocks = false;
                var status = false;

                foreach (var purchased in unlockDict[identifier])
                {
                    // The RemoveAds entry sets the flag to the unlock argument and raises its own
                    // event. With unlock false, normal unlock entries are still added, not
                    // removed.
                    if (purchased == "special:RemoveAds")
                    {
                        _settings.RemoveAds = unlock;

                        _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.RemoveAds));
                        status = true;
                    }
                    else
                    {
                        // Add returns false for an entry already owned, but status becomes true
                        // either way, so re-marking an owned product still reports success.
                        if (purchasedUnlocks.Add(purchased))
                        {
                            newUnlocks = true;
                        }

                        status = true;
                    }
                }

                // Settings are written only when something new was added. IsAboUnlock then
                // reflects whether this identifier is a subscription, so it changes only alongside
                // new unlocks.
                if (newUnlocks)
                {
                    _settings.PurchasedUnlocks = purchasedUnlocks;
                    _settings.IsAboUnlock = Metadata.InAppPurchaseSubscriptionProductIdentifiers.Contains(identifier);

                    _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.UnlocksChanged));
                }

                if (invokePurchaseDone)
                {
                    // ConfigureAwait(false) lets the remaining code run without the captured
                    // context.
                    await _verifyPurchase.PurchaseDone(identifier, unlock).ConfigureAwait(false);
                }
                return status;
            }

            if (invokePurchaseDone)
            {
                await _verifyPurchase.PurchaseDone(identifier, unlock).ConfigureAwait(false);
            }
            return Metadata.InAppPurchaseTipProductIdentifiers.Contains(identifier);
        }

        /// <summary>
        /// Finishes purchases whose ids are in the open set: outside iOS, consumables are consumed
        /// and other products finalized; on iOS each counts as done directly. Pending or other
        /// states leave the id in the set. Returns true if any MarkProductAsPurchased call returned
        /// true.
        /// </summary>
        private async Task<bool> AcknowledgeConsumeOpenPurchases(InAppBillingPurchase[] purchases, HashSet<string> openPurchases)
        {
            var state = false;

            foreach (var purchase in purchases.Where(p => openPurchases.Contains(p.ProductId)))
            {
                if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
                {
                    var success = false;

                    if (Metadata.InAppPurchaseConsumableProductIdentifiers.Contains(purchase.ProductId))
                    {
                        if (Device.RuntimePlatform != Device.iOS)
                        {
                            if (await InAppBillingPlatformWrapper.Implementation.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken))
                            {
                                success = true;
                            }
                        }
                        else
                        {
                            success = true;
                        }
                    }
                    else
                    {
                        if (Device.RuntimePlatform != Device.iOS)
                        {
                            var finalize = await InAppBillingPlatformWrapper.Implementation.FinalizePurchaseAsync(purchase.PurchaseToken);
                            // A null finalize result counts as failure through ?? false, leaving
                            // the id open for a later run.
                            if (finalize?.FirstOrDefault(r => r.purchaseToken == purchase.PurchaseToken).success ?? false)
                            {
                                success = true;
                            }
                        }
                        else
                        {
                            success = true;
                        }
                    }

                    if (success)
                    {
                        // The id leaves the open set before marking, so it stays removed even if
                        // MarkProductAsPurchased returns false.
                        openPurchases.Remove(purchase.ProductId);

                        if (await MarkProductAsPurchased(purchase.ProductId))
                        {
                            state = true;
                        }
                    }
                }
            }

            // The set is always written back, even when nothing changed.
            _settings.OpenPurchases = openPurchases;

            return state;
        }
    }
}
