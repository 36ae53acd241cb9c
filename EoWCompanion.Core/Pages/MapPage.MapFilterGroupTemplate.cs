/*
 * Builds, in code, the view for one map filter group row: a three-column grid with the group's
 * icon, its name and two tap buttons. The icon and name bind to the row's own binding context,
 * while the buttons bind their commands through the owning page to its view model. The page
 * reference is therefore kept from construction and used whenever LoadDataTemplate builds a row.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	public partial class MapPage : MvvmCross.Forms.Views.MvxContentPage<MapViewModel>, IDisposable
    {
        private sealed partial class MapFilterGroupTemplate
        {
            /// <summary>
            /// Needed only as the binding source for the button commands, since each row's binding
            /// context is the group item, not the view model.
            /// </summary>
            private readonly MapPage page;

            internal MapFilterGroupTemplate(MapPage page)
            {
                this.page = page;
            }

            /// <summary>
            /// Each call creates a fresh view tree, so rows never share controls; Icon and Name
            /// resolve against whatever binding context the grid later receives.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Both Auto columns size to the icon and buttons, and the Star column gives the
                // name whatever is left of the 340 width, which is why the name truncates at the
                // tail.
                var grid = new Grid
                {
                    WidthRequest = 340,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto)},
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }
                    }
                };

                var icon = new EmbeddedResourceImage();
                Grid.SetColumn(icon, 0);
                icon.SetBinding(EmbeddedResourceImage.EmbeddedResourcePathProperty, new Binding(path: "Icon"));
                grid.Children.Add(icon);

                var name = new Label
                {
                    FontSize = (Double)new FontSizeConverter().ConvertFromInvariantString("Default"),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(name, 1);
                name.SetBinding(Label.TextProperty, new Binding(path: "Name"));
                grid.Children.Add(name);

                var buttons = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(buttons, 2);

                var disableAll = new TintedImage
                {
                    Source = "Close.png",
                    WidthRequest = 24,
                    HeightRequest = 24
                };
                disableAll.SetDynamicResource(TintedImage.ForegroundProperty, "DisableAllMapFilterColor");
                var disableAllTap = new TapGestureRecognizer();
                // No CommandParameter is set, so the command gets null and cannot tell which group
                // was tapped.
                disableAllTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("ViewModel.DisableAllMapFilterGroupCommand", source: page.FindByName<Element>("ContentPage")));
                disableAll.GestureRecognizers.Add(disableAllTap);
                buttons.Children.Add(disableAll);

                var enableAll = new TintedImage
                {
                    Source = "Accept.png",
                    WidthRequest = 24,
                    HeightRequest = 24
                };
                // A dynamic resource lets the tint follow resource changes at runtime, as with the
                // disable button.
                enableAll.SetDynamicResource(TintedImage.ForegroundProperty, "EnableAllMapFilterColor");
                var enableAllTap = new TapGestureRecognizer();
                enableAllTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("ViewModel.EnableAllMapFilterGroupCommand", source: page.FindByName<Element>("ContentPage")));
                enableAll.GestureRecognizers.Add(enableAllTap);
                buttons.Children.Add(enableAll);

                grid.Children.Add(buttons);

                return grid;
            }
        }
    }
}
