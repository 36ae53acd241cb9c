/*
 * Builds, in code, the item template for the smoothie recipe list: a rounded card per recipe
 * showing its image, name, price with a rupee icon, effect text, the two ingredients joined by a
 * plus sign, and a switch bound to the recipe's done flag. LoadDataTemplate returns a DataTemplate
 * whose factory builds a fresh control tree every time the list asks for one, and every binding
 * path is resolved against that item's binding context. The width converter is taken from the
 * page's own resources first and falls back to the application-wide resources.
 */
using System;
using EoWCompanion.Core.Converters;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using EoWCompanion.Core.Controls;
using FFImageLoading.Forms;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

namespace EoWCompanion.Core.Pages
{
    public partial class SmoothiesRecipePage : MvxContentPage<SmoothieRecipesViewModel>, IDisposable
    {
        /// <summary>
        /// Returns a template rather than a view so that each recipe row gets its own Frame, Grid
        /// and child controls.
        /// </summary>
        DataTemplate LoadDataTemplate()
        {
            // The lambda runs once per instantiated item, so nothing built inside it is shared
            // between rows.
            return new DataTemplate(() =>
            {
                // Looks up the page's resource dictionary first and, only if the key is absent
                // there, reads it directly from the application's resources.
                var widthConverter = (IValueConverter) (Resources.TryGetValue("FlowColumnWidthConverter", out var resource) ? resource : Application.Current.Resources["FlowColumnWidthConverter"]);

                var frame = new Frame {HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(8), Padding = new Thickness(10), CornerRadius = 5};
                // Binding to "." passes the whole recipe item to the converter together with the
                // parameter "324", and the converter's result becomes the card's requested width.
                frame.SetBinding(VisualElement.WidthRequestProperty, new Binding(".", converter: widthConverter, converterParameter: "324"));
                // A dynamic resource reference re-reads DarkerBackgroundColor whenever that
                // resource is replaced, unlike a one-time lookup.
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkerBackgroundColor");
                var grid = new Grid();

                // The 72-unit first column matches the recipe image: 64 units wide plus a 4-unit
                // margin on each side gives 4 + 64 + 4 = 72.
                grid.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("72")});
                grid.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*")});
                // The Auto third column is sized by the done switch, and the star column between
                // them takes whatever width remains.
                grid.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                grid.RowSpacing = 4;
                // Four Auto rows hold, in order, the name, the price, the effect text and the
                // ingredients block.
                grid.RowDefinitions.Add(new RowDefinition(){Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                grid.RowDefinitions.Add(new RowDefinition() {Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                grid.RowDefinitions.Add(new RowDefinition() {Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                grid.RowDefinitions.Add(new RowDefinition() {Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});

                var image = new DatabaseImage()
                {
                    WidthRequest = 64,
                    HeightRequest = 64,
                    Margin = new Thickness(4),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                // Spanning rows 0 to 2 keeps the image beside the name, price and effect while
                // leaving row 3 free for the ingredients.
                Grid.SetRowSpan(image, 3);
                // The image source comes from the item's Image property through DatabaseImage's
                // own bindable property, not the standard Image.Source.
                image.SetBinding(DatabaseImage.DatabaseSourceProperty, "Image");
                grid.Children.Add(image);

                var nameLabel = new Label()
                {
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, "Name");
                grid.Children.Add(nameLabel);

                var priceLabel = new Label()
                {
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("12"),
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                priceLabel.SetBinding(Label.TextProperty, "Price");

                var priceStack = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(0, -6, 0, 0),
                    Spacing = 4,
                    Children =
                    {
                        priceLabel,
                        new CachedImage()
                        {
                            Source = (ImageSource) new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("Rupee.png"),
                            HeightRequest = 14,
                            Aspect = Aspect.AspectFit,
                            DownsampleToViewSize = true,
                            VerticalOptions = LayoutOptions.Center
                        }
                    }
                };
                Grid.SetRow(priceStack, 1);
                Grid.SetColumn(priceStack, 1);
                grid.Children.Add(priceStack);

                var effectLabel = new Label()
                {
                    TextType = TextType.Html,
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("12"),
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetRow(effectLabel, 2);
                Grid.SetColumn(effectLabel, 1);
                effectLabel.SetBinding(Label.TextProperty, "Effect");
                grid.Children.Add(effectLabel);

                var ingredients = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(8, -4, 8, 0)
                };
                Grid.SetRow(ingredients, 3);
                Grid.SetColumn(ingredients, 0);
                // Spanning all three outer columns lets the ingredients block use the card's full
                // width, beneath the image column as well.
                Grid.SetColumnSpan(ingredients, 3);
                // Columns of star, Auto and star give the two ingredients equal shares of the
                // leftover width with the plus sign centred between them.
                ingredients.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*")});
                ingredients.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                ingredients.ColumnDefinitions.Add(new ColumnDefinition() {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*")});
                ingredients.RowDefinitions.Add(new RowDefinition() {Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});
                ingredients.RowDefinitions.Add(new RowDefinition() {Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("Auto")});

                var ingredientOneImage = new DatabaseImage()
                {
                    WidthRequest = 48,
                    HeightRequest = 48,
                    Margin = new Thickness(4),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(ingredientOneImage, 0);
                Grid.SetColumn(ingredientOneImage, 0);
                // The dotted path reads Image from the item's IngredientOne object, so the
                // ingredient's image and name follow that nested object.
                ingredientOneImage.SetBinding(DatabaseImage.DatabaseSourceProperty, "IngredientOne.Image");
                ingredients.Children.Add(ingredientOneImage);

                var ingredientOneLabel = new Label()
                {
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("12"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(ingredientOneLabel, 1);
                Grid.SetColumn(ingredientOneLabel, 0);
                ingredientOneLabel.SetBinding(Label.TextProperty, "IngredientOne.Name");
                ingredients.Children.Add(ingredientOneLabel);

                var plusLabel = new Label()
                {
                    Text = "+",
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(plusLabel, 0);
                // Spanning both ingredient rows centres the plus sign vertically across the images
                // and their names.
                Grid.SetRowSpan(plusLabel, 2);
                Grid.SetColumn(plusLabel, 1);
                ingredients.Children.Add(plusLabel);

                // Mirrors the first ingredient's image in column 2 so both sides keep the same
                // size and alignment.
                var ingredientTwoImage = new DatabaseImage()
                {
                    WidthRequest = 48,
                    HeightRequest = 48,
                    Margin = new Thickness(4),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(ingredientTwoImage, 0);
                Grid.SetColumn(ingredientTwoImage, 2);
                // Same dotted-path pattern as the first ingredient, read from IngredientTwo
                // instead.
                ingredientTwoImage.SetBinding(DatabaseImage.DatabaseSourceProperty, "IngredientTwo.Image");
                ingredients.Children.Add(ingredientTwoImage);

                var ingredientTwoLabel = new Label()
                {
                    FontAttributes = (FontAttributes) new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    FontSize = (double) new FontSizeConverter().ConvertFromInvariantString("12"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(ingredientTwoLabel, 1);
                Grid.SetColumn(ingredientTwoLabel, 2);
                ingredientTwoLabel.SetBinding(Label.TextProperty, "IngredientTwo.Name");
                ingredients.Children.Add(ingredientTwoLabel);

                // The ingredients grid is added to the outer grid only after its five children are
                // in place, and it occupies row 3 as set earlier.
                grid.Children.Add(ingredients);

                var doneSwitch = new Switch()
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(doneSwitch, 0);
                Grid.SetColumn(doneSwitch, 2);
                // Spanning rows 0 and 1 places the switch level with the name and price, clear of
                // the effect text and the ingredients.
                Grid.SetRowSpan(doneSwitch, 2);
                // The default binding mode for IsToggled is two-way, so flipping the switch writes
                // back to the item's IsDone as well as showing it.
                doneSwitch.SetBinding(Switch.IsToggledProperty, "IsDone");
                grid.Children.Add(doneSwitch);

                frame.Content = grid;

                // The Frame is the template's root view, wrapping the grid and carrying the card's
                // margin, padding, corner radius, bound width and background.
                return frame;
            });
        }
    }
}
