/*
 * Describes a store product: price data fixed at construction, plus a purchased flag that notifies
 * bindings. Its display name and description come from resource text keyed by the identifier with
 * the fixed prefix removed and upper-cased.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System.ComponentModel;

    public class PurchasableProduct : ResourceBaseModel, INotifyPropertyChanged
    {
        private const string IdentifierPrefix = "com.zalvavex.eowcompanion.";

        private bool _purchased;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Identifier { get; }

        public string Price { get; }

        public string CurrencyCode { get; }

        public long MicrosPrice { get; }

        public bool IsTip { get; }

        public bool IsSubscription { get; }

        /// <summary>
        /// Only a leading prefix is removed; e.g. the prefix followed by "tip_small" gives
        /// "tip_small", and an identifier without the prefix is kept whole.
        /// </summary>
        public string ShortIdentifier => this.Identifier.StartsWith(IdentifierPrefix) ? this.Identifier.Substring(IdentifierPrefix.Length) : this.Identifier;

        /// <summary>
        /// E.g. the short identifier "tip_small" looks up PURCHASE_TIP_SMALL_NAME; Description uses
        /// the same key with _DESCRIPTION.
        /// </summary>
        public string Name => this.GetResourceText("PURCHASE_" + this.ShortIdentifier.ToUpper() + "_NAME");

        public string Description => this.GetResourceText("PURCHASE_" + this.ShortIdentifier.ToUpper() + "_DESCRIPTION");

        public bool Purchased
        {
            get => this._purchased;
            set
            {
                if (this._purchased == value)
                {
                    return;
                }

                this._purchased = value;
                // NotPurchased is derived from Purchased, so it is announced alongside it for
                // bindings that use the inverse.
                this.OnPropertyChanged(nameof(this.Purchased));
                this.OnPropertyChanged(nameof(this.NotPurchased));
            }
        }

        public bool NotPurchased => !this.Purchased;

        /// <summary>
        /// All store values are set only here; Purchased is the one property that can change
        /// afterwards.
        /// </summary>
        public PurchasableProduct(string identifier, string price, string currencyCode, long microsPrice, bool isTip = false, bool isSubscription = false)
        {
            this.Identifier = identifier;
            this.Price = price;
            this.CurrencyCode = currencyCode;
            this.MicrosPrice = microsPrice;
            this.IsTip = isTip;
            this.IsSubscription = isSubscription;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
