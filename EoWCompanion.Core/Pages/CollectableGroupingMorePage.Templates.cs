/*
 * Holds two shared list templates for this page: a bold title row and a smaller hint row. Each
 * builds a padded Grid around a centered, word-wrapping Label bound to the item, with its colour
 * taken from a named app resource.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    public partial class CollectableGroupingMorePage
    {
        /// <summary>
        /// Static, so every page instance shares one template, but the lambda runs again for each
        /// row it builds.
        /// </summary>
        private static readonly DataTemplate TitleTemplate = new DataTemplate(() =>
        {
            var grid = new Grid
            {
                Padding = new Thickness(10, 20)
            };

            var label = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The path "." binds the item itself, so the row shows the item's string value or
            // ToString result.
            label.SetBinding(Label.TextProperty, ".");
            // Dynamic rather than static lookup, so the colour updates if "TextColor" is replaced
            // at runtime.
            label.SetDynamicResource(Label.TextColorProperty, "TextColor");

            grid.Children.Add(label);
            return grid;
        });

        private static readonly DataTemplate HintTemplate = new DataTemplate(() =>
        {
            // On iOS the top padding is 30 instead of 20; all other sides stay 20.
            var grid = new Grid
            {
                Padding = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(20, 30, 20, 20)
                    : new Thickness(20)
            };

            var label = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetBinding(Label.TextProperty, ".");
            label.SetDynamicResource(Label.TextColorProperty, "LightTextColor");

            grid.Children.Add(label);
            return grid;
        });
    }
}
