/*
 * Builds the row template for the page's product list, where each row shows one purchasable
 * product. Every label and the switch bind by property name to a PurchasableProduct, so the items
 * in the list must expose those properties.
 */
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Helper;
using Plugin.InAppBilling;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
    {
        private DataTemplate CreateProductTemplate()
        {
            // The factory lambda runs once for each cell the list creates, so every row gets its
            // own controls.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // The row's root element carries the product identifier as its ClassId.
                grid.SetBinding(Element.ClassIdProperty, nameof(PurchasableProduct.Identifier));

                var shortIdentifierLabel = new Label();
                shortIdentifierLabel.SetBinding(Label.TextProperty, nameof(PurchasableProduct.ShortIdentifier));

                var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
                nameLabel.SetBinding(Label.TextProperty, nameof(PurchasableProduct.Name));

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, nameof(PurchasableProduct.Description));

                var priceLabel = new Label();
                priceLabel.SetBinding(Label.TextProperty, nameof(PurchasableProduct.Price));
                // The price is shown only while NotPurchased is true, so it disappears once the
                // product is bought.
                priceLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(PurchasableProduct.NotPurchased));

                // The switch is disabled, so the user cannot toggle it and it only displays the
                // Purchased state.
                var purchasedSwitch = new Switch { IsEnabled = false };
                purchasedSwitch.SetBinding(Switch.IsToggledProperty, nameof(PurchasableProduct.Purchased), BindingMode.TwoWay);

                var layout = new StackLayout();
                layout.Children.Add(shortIdentifierLabel);
                layout.Children.Add(nameLabel);
                layout.Children.Add(descriptionLabel);
                layout.Children.Add(priceLabel);
                layout.Children.Add(purchasedSwitch);

                grid.Children.Add(layout);
                // The grid is wrapped in a ViewCell because the template must produce a cell.
                return new ViewCell { View = grid };
            });
        }
    }
}
