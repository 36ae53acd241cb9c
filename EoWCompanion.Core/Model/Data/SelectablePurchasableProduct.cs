/*
 * Purchase models for a selection UI. SelectablePurchasableProduct adds an IsSelected flag with
 * change notification. PurchasableSubscription groups several products as selectable options and
 * builds its localized header and feature text from ShortIdentifier.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System.Linq;

    public class SelectablePurchasableProduct : PurchasableProduct
    {
        private bool _selected;

        public bool IsSelected
        {
            get => this._selected;
            set
            {
                if (this._selected == value)
                {
                    return;
                }

                this._selected = value;
                this.OnPropertyChanged(nameof(this.IsSelected));
            }
        }

        /// <summary>
        /// Shows as "Price / Name", using the formatted price string.
        /// </summary>
        public string SelectionText => $"{this.Price} / {this.Name}";

        public SelectablePurchasableProduct(string identifier, string price, string currencyCode, long microsPrice, bool isTip = false, bool isSubscription = false)
            : base(identifier, price, currencyCode, microsPrice, isTip, isSubscription)
        {
        }

        /// <summary>
        /// Builds a new selectable instance from the product's six constructor values.
        /// </summary>
        internal static SelectablePurchasableProduct FromPurchasableProduct(PurchasableProduct product)
        {
            return new SelectablePurchasableProduct(product.Identifier, product.Price, product.CurrencyCode, product.MicrosPrice, product.IsTip, product.IsSubscription);
        }
    }

    public class PurchasableSubscription : PurchasableProduct
    {
        /// <summary>
        /// For example, ShortIdentifier "pro" gives the key "PURCHASE_PRO_HEADER".
        /// </summary>
        public string Header => this.GetResourceText("PURCHASE_" + this.ShortIdentifier.ToUpper() + "_HEADER");

        public string Features => this.GetResourceText("PURCHASE_" + this.ShortIdentifier.ToUpper() + "_FEATURES");

        public SelectablePurchasableProduct[] Products { get; }

        public PurchasableSubscription(string identifier, PurchasableProduct[] products)
            : base(identifier, "0", string.Empty, 0, false, true)
        {
            this.Products = products.Select(SelectablePurchasableProduct.FromPurchasableProduct).ToArray();
            // The first option starts selected, so products needs at least one element.
            this.Products[0].IsSelected = true;
        }
    }
}
