/*
 * Builds the row view for one entry in the map page's selection popup: a 24x24 icon in an
 * auto-width column beside a stack holding a bold name and a smaller description. Before binding,
 * the code searches `parentValues` for two things: the element registered as "ContentPage", which
 * supplies the tap command, and the "EmptyToVisibilityConverter" resource, which controls whether
 * the description shows.
 */
namespace EoWCompanion.Core.Pages {
    using System;

    using MvvmCross.Forms.Views;

    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    using EoWCompanion.Core.Controls;
    using EoWCompanion.Core.ViewModels;
    using EoWCompanion.Resources;
    
    
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable {
        
        private sealed partial class SelectionPopupTemplate {

            /// <summary>
            /// Each call builds a new, independent view tree, so every row gets its own controls.
            /// </summary>
            internal object LoadDataTemplate() {
                var grid = new Grid();
                // Gives the template root its own name scope, so names inside it are kept apart
                // from the page's scope.
                NameScope.SetNameScope(grid, new NameScope());
                grid.Margin = new Thickness(2d, 4d);
                grid.ColumnSpacing = 8d;

                object page = null;
                // Takes the first parent whose name scope holds "ContentPage". If none does,
                // `page` stays null and the command binding at 34 gets no explicit source.
                foreach (var value in parentValues) {
                    var scope = value is BindableObject bindable ? NameScope.GetNameScope(bindable) : null;
                    page = scope?.FindByName("ContentPage");
                    if (page != null)
                        break;
                }

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.MapEntrySelectedCommand", source: page));
                // The "." path passes the row's own binding context, the entry item, as the
                // command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                // The Auto column fits the icon. The Star column gives all remaining width to the
                // text, which tail-truncates when it is too long.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var icon = new EmbeddedResourceImage();
                Grid.SetColumn(icon, 0);
                icon.ResolveImageType = true;
                icon.SetBinding(EmbeddedResourceImage.EmbeddedResourcePathProperty, new Binding("MapIcon"));
                icon.SetValue(EmbeddedResourceImage.DissolutionLibraryTypeProperty, typeof(ResourceAccess));
                icon.WidthRequest = 24d;
                icon.HeightRequest = 24d;
                icon.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(icon);

                var textStack = new StackLayout();
                Grid.SetColumn(textStack, 1);
                textStack.Orientation = StackOrientation.Vertical;
                textStack.Spacing = 0d;
                textStack.VerticalOptions = LayoutOptions.Center;

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.FontSize = 14d;
                nameLabel.FontAttributes = FontAttributes.Bold;
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                textStack.Children.Add(nameLabel);

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                descriptionLabel.FontSize = 10d;
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;

                object converter = null;
                // The first parent resource dictionary that holds the key wins. Application
                // resources are checked only if no parent has it. If neither does, `converter`
                // stays null.
                foreach (var value in parentValues) {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue("EmptyToVisibilityConverter", out converter))
                        break;
                }
                if (converter == null)
                    Application.Current?.Resources?.TryGetValue("EmptyToVisibilityConverter", out converter);

                // A resource found under this key that is not an `IValueConverter` makes this cast
                // throw `InvalidCastException`.
                descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Description", converter: (IValueConverter)converter));
                textStack.Children.Add(descriptionLabel);

                grid.Children.Add(textStack);
                return grid;
            }
        }
    }
}
