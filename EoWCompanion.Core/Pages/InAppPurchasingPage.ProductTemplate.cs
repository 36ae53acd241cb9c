/*
 * Builds the item template for the in-app purchase list, one grid per product with an icon, name,
 * description, price and a purchase action. The grid has two auto-height rows and three columns.
 * The icon spans both rows on the left, and the name sits above the description in the stretching
 * middle column. On the right, the price sits above either a buy button or an "already purchased"
 * label, which share one cell and are shown by separate bindings. The buy button reaches the
 * purchase command through ContentGrid rather than through the product it displays.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
    {
        private DataTemplate CreateProductTemplate()
        {
            // The factory lambda runs once per realized row, so every row gets its own controls
            // and bindings.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(10, 20),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 10
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The star column takes whatever width the two auto-sized outer columns leave, so
                // long names and descriptions wrap here.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var image = new TintedImage
                {
                    WidthRequest = 48,
                    HeightRequest = 48,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                // Spanning both rows keeps the 48-unit icon centred beside the name and
                // description together.
                Grid.SetRowSpan(image, 2);
                // The image file name comes from the product's short identifier, so a
                // ShortIdentifier of "gold" binds to "Purchase_gold.png".
                image.SetBinding(TintedImage.SourceProperty, new Binding("ShortIdentifier", stringFormat: "Purchase_{0}.png"));
                // A dynamic resource, unlike a fixed colour, re-tints the icon whenever the
                // "DefaultTextColor" resource changes.
                image.SetDynamicResource(TintedImage.ForegroundProperty, "DefaultTextColor");
                grid.Children.Add(image);

                var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                var descriptionLabel = new Label { FontSize = 12 };
                Grid.SetRow(descriptionLabel, 1);
                Grid.SetColumn(descriptionLabel, 1);
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                grid.Children.Add(descriptionLabel);

                var priceLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(5, 0)
                };
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 2);
                priceLabel.SetBinding(Label.TextProperty, new Binding("Price"));
                grid.Children.Add(priceLabel);

                var buyButton = new Button
                {
                    Text = Translate("InAppPurchasingPage_Button_Buy"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(5),
                    WidthRequest = GetPlatformWidth()
                };
                Grid.SetRow(buyButton, 1);
                Grid.SetColumn(buyButton, 2);
                // Inside the row, bindings resolve against the product, so the command is read
                // from ContentGrid's BindingContext. The product's Identifier is then passed as
                // the command parameter.
                buyButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PurchaseCommand", source: ContentGrid));
                buyButton.SetBinding(Button.CommandParameterProperty, new Binding("Identifier"));
                // The button and purchasedLabel occupy the same cell, so NotPurchased and
                // Purchased decide which one is seen.
                buyButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("NotPurchased"));
                grid.Children.Add(buyButton);

                var purchasedLabel = new Label
                {
                    Text = Translate("InAppPurchasingPage_Label_AlreadyPurchased"),
                    FontSize = 12,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    LineBreakMode = LineBreakMode.WordWrap,
                    WidthRequest = GetPlatformWidth()
                };
                Grid.SetRow(purchasedLabel, 1);
                Grid.SetColumn(purchasedLabel, 2);
                purchasedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Purchased"));
                purchasedLabel.SetDynamicResource(Label.TextColorProperty, "AlternativeDisabledColor");
                grid.Children.Add(purchasedLabel);

                return grid;
            });
        }

        /// <summary>
        /// Both right-column controls request this width, giving every row the same action-column
        /// width on iOS (70) and Android (100). Any other platform gets 0.
        /// </summary>
        private static double GetPlatformWidth()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return 70;
                case Device.Android:
                    return 100;
                default:
                    return 0;
            }
        }
    }
}
