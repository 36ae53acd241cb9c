/*
 * Defines the in-app purchase page, which is shown as the detail of a master-detail layout inside
 * a navigation page. The page also builds one product row in code: an icon, name, description and
 * price, plus either a buy button or an "already purchased" note. The row's bindings read fields
 * from the row's own product item. The buy button instead takes its command from the binding
 * context of the page element named "ContentGrid".
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
    {
        public InAppPurchasingPage()
        {
            // This loads the compiled XAML. It has to run before any row is built, because the buy
            // button's command binding looks up the "ContentGrid" element by name.
            InitializeComponent();
        }

        /// <summary>
        /// Each call builds a new, separate row. Every binding path except the button's command is
        /// resolved against the row's BindingContext, the product item being displayed.
        /// </summary>
        private object LoadDataTemplate()
        {
            var contentGrid = new Grid
            {
                Margin = new Thickness(10, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10.0,
            };

            // The top row holds the name and price, and the bottom row holds the description and
            // the purchase action.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The icon and action columns size to their content, and the middle text column takes
            // whatever width is left.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var iconCoverImage = new TintedImage();
            Grid.SetRow(iconCoverImage, 0);
            Grid.SetColumn(iconCoverImage, 0);
            // The icon spans both rows, so the 48x48 image sits vertically centred beside the two
            // lines of text.
            Grid.SetRowSpan(iconCoverImage, 2);
            // The icon file name comes from ShortIdentifier; for example, "gold" gives
            // "Purchase_gold.png".
            iconCoverImage.SetBinding(TintedImage.SourceProperty, new Binding("ShortIdentifier", stringFormat: "Purchase_{0}.png"));
            iconCoverImage.WidthRequest = 48.0;
            iconCoverImage.HeightRequest = 48.0;
            iconCoverImage.VerticalOptions = LayoutOptions.Center;
            // Using a dynamic resource means the tint follows a theme change without rebuilding
            // the row.
            iconCoverImage.SetDynamicResource(TintedImage.ForegroundProperty, "DefaultTextColor");
            contentGrid.Children.Add(iconCoverImage);

            var name = new Label();
            Grid.SetRow(name, 0);
            Grid.SetColumn(name, 1);
            name.SetBinding(Label.TextProperty, new Binding("Name"));
            name.FontAttributes = FontAttributes.Bold;
            contentGrid.Children.Add(name);

            var description = new Label();
            Grid.SetRow(description, 1);
            Grid.SetColumn(description, 1);
            description.SetBinding(Label.TextProperty, new Binding("Description"));
            description.FontSize = 12;
            contentGrid.Children.Add(description);

            var price = new Label();
            Grid.SetRow(price, 0);
            Grid.SetColumn(price, 2);
            price.SetBinding(Label.TextProperty, new Binding("Price"));
            price.HorizontalOptions = LayoutOptions.End;
            price.Margin = new Thickness(5, 0);
            contentGrid.Children.Add(price);

            var button = new Button();
            Grid.SetRow(button, 1);
            Grid.SetColumn(button, 2);
            // The translated caption is read once and stored as a plain string when the row is
            // created.
            button.Text = (string)((IMarkupExtension)new TranslateExtension
            {
                Text = "InAppPurchasingPage_Button_Buy"
            }).ProvideValue(null);
            button.VerticalOptions = LayoutOptions.Center;
            button.HorizontalOptions = LayoutOptions.FillAndExpand;
            button.Margin = new Thickness(5);
            // The source is the page's named element, not the row item, so PurchaseCommand comes
            // from the page's binding context.
            button.SetBinding(Button.CommandProperty, new Binding("BindingContext.PurchaseCommand", source: this.FindByName<Element>("ContentGrid")));
            // The full Identifier, not ShortIdentifier, is passed to the command.
            button.SetBinding(Button.CommandParameterProperty, new Binding("Identifier"));
            // The button and the label share the bottom-right cell, and they are shown by the
            // NotPurchased and Purchased flags respectively.
            button.SetBinding(VisualElement.IsVisibleProperty, new Binding("NotPurchased"));
            // Widths are set only for iOS (70) and Android (100), the same values as the label in
            // the same cell.
            button.WidthRequest = new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new[] { Device.iOS }, Value = 70d },
                    new On { Platform = new[] { Device.Android }, Value = 100d }
                }
            };
            contentGrid.Children.Add(button);

            var alreadyProductLabel = new Label();
            Grid.SetRow(alreadyProductLabel, 1);
            Grid.SetColumn(alreadyProductLabel, 2);
            alreadyProductLabel.Text = (string)((IMarkupExtension)new TranslateExtension
            {
                Text = "InAppPurchasingPage_Label_AlreadyPurchased"
            }).ProvideValue(null);
            alreadyProductLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Purchased"));
            alreadyProductLabel.FontSize = 12;
            alreadyProductLabel.HorizontalTextAlignment = TextAlignment.Center;
            alreadyProductLabel.HorizontalOptions = LayoutOptions.Center;
            alreadyProductLabel.LineBreakMode = LineBreakMode.WordWrap;
            // The grey "already purchased" text uses the theme's alternative disabled colour.
            alreadyProductLabel.SetDynamicResource(Label.TextColorProperty, "AlternativeDisabledColor");
            alreadyProductLabel.WidthRequest = new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new[] { Device.iOS }, Value = 70d },
                    new On { Platform = new[] { Device.Android }, Value = 100d }
                }
            };
            contentGrid.Children.Add(alreadyProductLabel);

            return contentGrid;
        }
    }
}
