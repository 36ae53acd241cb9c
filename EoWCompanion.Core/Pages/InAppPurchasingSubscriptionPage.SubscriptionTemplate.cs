/*
 * Builds the visual layout for one subscription entry on the in-app purchasing page in code, as a
 * two-column Grid whose controls bind to the entry's Name, Header, Features, Products,
 * Description, Purchased and NotPurchased properties. The subscribe button and the terms info tap
 * must reach the page, so they bind with the page itself as their source and use its view model's
 * commands. The rest of the grid follows the entry's binding context. Fixed texts come from
 * TranslateText, which turns translation keys into text when the controls are created.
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
    public partial class InAppPurchasingSubscriptionPage : MvxContentPage<InAppPurchasingSubscriptionViewModel>
    {
        /// <summary>
        /// Returns a new grid on each call, so every entry gets its own control tree. The product
        /// rows come from CreateProductSelectionTemplate, which receives this same grid.
        /// </summary>
        private object CreateSubscriptionTemplate()
        {
            // Thickness takes left, top, right, bottom, so the entry gets 32 units above and 46
            // below with 10 at each side.
            var entryGrid = new Grid
            {
                StyleId = "EntryGrid",
                Padding = new Thickness(10, 32, 10, 46),
                ColumnSpacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // A dynamic resource keeps the background in step if the DarkBackgroundColor resource
            // is replaced after the grid is built.
            entryGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkBackgroundColor");
            // Auto rows take the height of their tallest child, so an empty label leaves its row
            // collapsed rather than holding space.
            for (int row = 0; row < 8; row++)
            {
                entryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // Column 0 sizes to the icon, and column 1 takes all remaining width for the text,
            // products and buttons.
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var icon = new TintedImage
            {
                HeightRequest = 48,
                WidthRequest = 48,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 4)
            };
            icon.SetDynamicResource(TintedImage.ForegroundProperty, "DefaultTextColor");
            // stringFormat turns the entry's ShortIdentifier into an image file name. For example,
            // ShortIdentifier "Gold" gives "Purchase_Gold.png".
            icon.SetBinding(TintedImage.SourceProperty, new Binding("ShortIdentifier", stringFormat: "Purchase_{0}.png"));
            Grid.SetRow(icon, 0);
            // The icon spans rows 0 to 2 so it sits beside the name, header and features text.
            Grid.SetRowSpan(icon, 3);
            Grid.SetColumn(icon, 0);
            entryGrid.Children.Add(icon);

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label))
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            entryGrid.Children.Add(nameLabel);

            var headerLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                LineBreakMode = LineBreakMode.WordWrap
            };
            headerLabel.SetBinding(Label.TextProperty, "Header");
            Grid.SetRow(headerLabel, 1);
            Grid.SetColumn(headerLabel, 1);
            entryGrid.Children.Add(headerLabel);

            var featuresLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
            };
            featuresLabel.SetBinding(Label.TextProperty, "Features");
            Grid.SetRow(featuresLabel, 2);
            Grid.SetColumn(featuresLabel, 1);
            entryGrid.Children.Add(featuresLabel);

            var productsStack = new ItemsStack();
            productsStack.SetBinding(ItemsStack.ItemsSourceProperty, "Products");
            // Zero spacing stacks the product rows with no gap between them.
            productsStack.SetValue(StackLayout.SpacingProperty, 0d);
            productsStack.SetValue(ItemsStack.ItemTemplateProperty, CreateProductSelectionTemplate(entryGrid));
            Grid.SetRow(productsStack, 3);
            Grid.SetColumn(productsStack, 1);
            entryGrid.Children.Add(productsStack);

            var descriptionLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                LineBreakMode = LineBreakMode.WordWrap
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            Grid.SetRow(descriptionLabel, 4);
            Grid.SetColumn(descriptionLabel, 1);
            entryGrid.Children.Add(descriptionLabel);

            var subscribeButton = new Button
            {
                Margin = new Thickness(10, 5),
                Text = TranslateText("InAppPurchasingPage_Button_Subscribe"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 420
            };
            // The template's binding context is the subscription entry, so the command is bound
            // against the page (source: this) to reach its view model. The parameter "." hands the
            // entry itself to SubscribeCommand.
            subscribeButton.SetBinding(Button.CommandProperty, new Binding("ViewModel.SubscribeCommand", source: this));
            subscribeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // The subscribe button and the purchased label share row 5, column 1. NotPurchased and
            // Purchased decide which of the two is shown.
            subscribeButton.SetBinding(VisualElement.IsVisibleProperty, "NotPurchased");
            Grid.SetRow(subscribeButton, 5);
            Grid.SetColumn(subscribeButton, 1);
            entryGrid.Children.Add(subscribeButton);

            var purchasedLabel = new Label
            {
                Margin = new Thickness(5),
                HeightRequest = 52,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Text = TranslateText("InAppPurchasingPage_Label_AlreadyPurchased")
            };
            purchasedLabel.SetBinding(VisualElement.IsVisibleProperty, "Purchased");
            // The label keeps the translated text set above, and only its colour follows the
            // AlternativeDisabledColor resource.
            purchasedLabel.SetDynamicResource(Label.TextColorProperty, "AlternativeDisabledColor");
            Grid.SetRow(purchasedLabel, 5);
            Grid.SetColumn(purchasedLabel, 1);
            entryGrid.Children.Add(purchasedLabel);

            var infoLabel = new Label
            {
                Text = TranslateText("InAppPurchasingPage_Label_TermsOfService_PrivacyPolicy_Info"),
                FontSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(5),
                Padding = new Thickness(5),
                LineBreakMode = LineBreakMode.WordWrap
            };
            infoLabel.SetDynamicResource(Label.TextColorProperty, "LightTextColor");
            var infoTap = new TapGestureRecognizer();
            // Like the subscribe command, ShowInfoCommand is taken from the page's view model
            // rather than the entry, and it gets no command parameter.
            infoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.ShowInfoCommand", source: this));
            infoLabel.GestureRecognizers.Add(infoTap);
            Grid.SetRow(infoLabel, 6);
            Grid.SetColumn(infoLabel, 1);
            entryGrid.Children.Add(infoLabel);

            return entryGrid;
        }

        private static string TranslateText(string key)
        {
            // Uses the XAML TranslateExtension from code, passing no service provider, and casts
            // its result to string so a key yields its translated text directly.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
