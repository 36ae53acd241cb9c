// Stand-in for Plugin.InAppBilling: the store lists the products of its catalog (products.json) and takes no payment,
// so a purchase always ends as cancelled; it holds a purchase only when a test's own call set one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
	public enum ItemType { InAppPurchase, Subscription }

	public enum PurchaseState { Unknown, Purchased, Restored, Purchasing, PaymentPending }

	public enum PurchaseError { UserCancelled, ItemUnavailable }

	public class InAppBillingProduct
	{
		public string ProductId { get; set; }
		[System.Text.Json.Serialization.JsonInclude] internal ItemType Type { get; set; }
		public string LocalizedPrice { get; set; }
		public string CurrencyCode { get; set; }
		public long MicrosPrice { get; set; }
	}

	public class InAppBillingPurchase
	{
		public string ProductId { get; set; }
		public string PurchaseToken { get; set; }
		public PurchaseState State { get; set; }
		public DateTime TransactionDateUtc { get; set; }
		internal bool IsAcknowledged { get; set; }
		internal ItemType Type { get; set; }
	}

	public class InAppBillingPurchaseException : Exception
	{
		public InAppBillingPurchaseException(PurchaseError error, string message) : base(message) => PurchaseError = error;

		public PurchaseError PurchaseError { get; }
	}

	public interface IInAppBilling
	{
		Task<bool> ConnectAsync(bool enablePendingPurchases = true);
		Task DisconnectAsync();
		Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
		Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
		Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
		Task<IEnumerable<(string purchaseToken, bool success)>> FinalizePurchaseAsync(params string[] purchaseTokens);
		Task<bool> ConsumePurchaseAsync(string productId, string purchaseToken);
	}

	public static class CrossInAppBilling
	{
		private static readonly Store Instance = new Store();

		public static IInAppBilling Current => Instance;

		// For tests only (nothing in the app or the device calls it): the store now holds a purchase of PRODUCTID, as if it had been paid.
		public static InAppBillingPurchase SetPurchaseForTests(string productId, PurchaseState state = PurchaseState.Purchased) => Instance.Hold(productId, state);

		private sealed class Store : IInAppBilling
		{
			private readonly InAppBillingProduct[] _catalog;
			private readonly List<InAppBillingPurchase> _purchases = new List<InAppBillingPurchase>();

			public Store()
			{
				using (var stream = typeof(Store).Assembly.GetManifestResourceStream("products.json"))
					_catalog = JsonSerializer.Deserialize<InAppBillingProduct[]>(stream, new JsonSerializerOptions { Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() } });
			}

			public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

			public Task DisconnectAsync() => Task.CompletedTask;

			// The catalog's products of that type among the ids asked; unknown ids are left out, as a store does.
			public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds) =>
				Task.FromResult<IEnumerable<InAppBillingProduct>>(_catalog.Where(p => p.Type == itemType && productIds.Contains(p.ProductId)).ToArray());

			// No payment is ever made here: the purchase ends as the user cancelling it.
			public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
			{
				return Task.FromException<InAppBillingPurchase>(_catalog.Any(p => p.ProductId == productId && p.Type == itemType)
					? new InAppBillingPurchaseException(PurchaseError.UserCancelled, "The purchase was cancelled: no payment was made.")
					: new InAppBillingPurchaseException(PurchaseError.ItemUnavailable, $"The store has no product {productId}."));
			}

			public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
			{
				lock (_purchases)
					return Task.FromResult<IEnumerable<InAppBillingPurchase>>(_purchases.Where(p => p.Type == itemType).ToArray());
			}

			// Acknowledges held purchases; a token the store doesn't hold fails.
			public Task<IEnumerable<(string purchaseToken, bool success)>> FinalizePurchaseAsync(params string[] purchaseTokens)
			{
				lock (_purchases)
					return Task.FromResult<IEnumerable<(string, bool)>>(purchaseTokens.Select(token =>
					{
						var purchase = _purchases.FirstOrDefault(p => p.PurchaseToken == token);
						if (purchase != null)
							purchase.IsAcknowledged = true;
						return (token, purchase != null);
					}).ToArray());
			}

			// A consumed purchase is no longer held.
			public Task<bool> ConsumePurchaseAsync(string productId, string purchaseToken)
			{
				lock (_purchases)
					return Task.FromResult(_purchases.RemoveAll(p => p.ProductId == productId && p.PurchaseToken == purchaseToken) > 0);
			}

			public InAppBillingPurchase Hold(string productId, PurchaseState state)
			{
				var product = _catalog.FirstOrDefault(p => p.ProductId == productId) ?? throw new ArgumentException($"The store has no product {productId}.", nameof(productId));
				var purchase = new InAppBillingPurchase { ProductId = productId, PurchaseToken = Guid.NewGuid().ToString("N"), State = state, TransactionDateUtc = DateTime.UtcNow, Type = product.Type };
				lock (_purchases)
					_purchases.Add(purchase);
				return purchase;
			}
		}
	}
}
