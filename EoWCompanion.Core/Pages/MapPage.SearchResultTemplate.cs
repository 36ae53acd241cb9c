/*
 * Builds, in code, the view for one map search result: a grid with a type icon spanning both rows
 * on the left, and a bold name above a smaller description on the right, all bound to the row's
 * item. The command source and the image converter are resolved through markup extensions. Each
 * extension gets a service provider from CreateServiceProvider that exposes the objects being
 * built, the property being set and the grid's name scope. The grid must be registered in that
 * scope before the command binding looks it up by name.
 */
using System.Linq;
using EoWCompanion.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace EoWCompanion.Core.Pages
{
    public partial class MapPage
    {
        private sealed partial class SearchResultTemplate
        {
            internal object LoadDataTemplate()
            {
                var searchResultGrid = new Grid();
                var nameScope = new NameScope();
                // Attaching and registering the scope here is what lets the ReferenceExtension
                // below find "SearchResultGrid"; without it the reference lookup has nothing to
                // resolve.
                NameScope.SetNameScope(searchResultGrid, nameScope);
                nameScope.RegisterName("SearchResultGrid", searchResultGrid);
                searchResultGrid.Margin = new Thickness(8);
                searchResultGrid.RowSpacing = 0;
                searchResultGrid.ColumnSpacing = 12;

                var tapGestureRecognizer = new TapGestureRecognizer();
                // With the grid itself as the source, this path reads SelectSearchResultCommand
                // from whatever binding context the grid currently holds.
                var commandBinding = new Binding("BindingContext.SelectSearchResultCommand");
                commandBinding.Source = new ReferenceExtension { Name = "SearchResultGrid" }.ProvideValue(
                    CreateServiceProvider(new object[] { commandBinding, tapGestureRecognizer, searchResultGrid },
                        typeof(Binding).GetProperty(nameof(Binding.Source)), nameScope));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, commandBinding);
                // The path "." passes the whole bound item to the command as its parameter, so the
                // command knows which result was tapped.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                searchResultGrid.GestureRecognizers.Add(tapGestureRecognizer);

                // There are two auto-height rows, an auto-width column sized to the icon, and a
                // star column that gives the labels all remaining width.
                searchResultGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                searchResultGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                searchResultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                searchResultGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var typeImage = new EmbeddedResourceImage();
                Grid.SetRow(typeImage, 0);
                Grid.SetColumn(typeImage, 0);
                // Spanning both rows lets the 32 by 32 icon centre vertically beside the name and
                // description pair.
                Grid.SetRowSpan(typeImage, 2);
                var imageBinding = new Binding(".");
                // The key is looked up through the provider's target objects, starting at the
                // image and grid, so the converter must be defined in a reachable resource
                // dictionary.
                imageBinding.Converter = (IValueConverter)new StaticResourceExtension { Key = "MapEntryToEmbeddedResourceTypePathConverter" }.ProvideValue(
                    CreateServiceProvider(new object[] { imageBinding, typeImage, searchResultGrid },
                        typeof(Binding).GetProperty(nameof(Binding.Converter)), nameScope));
                typeImage.SetBinding(EmbeddedResourceImage.EmbeddedResourcePathProperty, imageBinding);
                typeImage.ResolveImageType = true;
                typeImage.WidthRequest = 32;
                typeImage.HeightRequest = 32;
                typeImage.VerticalOptions = LayoutOptions.Center;
                searchResultGrid.Children.Add(typeImage);

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("DisplayName"));
                nameLabel.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
                nameLabel.FontAttributes = FontAttributes.Bold;
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                nameLabel.VerticalOptions = LayoutOptions.Center;
                searchResultGrid.Children.Add(nameLabel);

                var descriptionLabel = new Label();
                Grid.SetRow(descriptionLabel, 1);
                Grid.SetColumn(descriptionLabel, 1);
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                descriptionLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
                // A dynamic resource keeps the description colour in step if "LightTextColor" is
                // replaced at run time.
                descriptionLabel.SetDynamicResource(Label.TextColorProperty, "LightTextColor");
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                searchResultGrid.Children.Add(descriptionLabel);

                return searchResultGrid;
            }

            /// <summary>
            /// Lists the given targets, nearest first, followed by parentValues, so lookups search
            /// outward from the element being built. One provider object serves both as
            /// IProvideValueTarget and IReferenceProvider.
            /// </summary>
            private XamlServiceProvider CreateServiceProvider(object[] targetObjects, object targetProperty, INameScope nameScope)
            {
                var valueTargetProvider = new SimpleValueTargetProvider(targetObjects.Concat(parentValues).ToArray(), targetProperty, nameScope);
                var serviceProvider = new XamlServiceProvider();
                serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);
                return serviceProvider;
            }
        }
    }
}
