/*
 * Builds the visual tree for one echo entry as a card, in code rather than XAML. LoadDataTemplate
 * creates a Frame holding a three-column grid whose image, labels and switch bind to properties of
 * the item. It calls FindConverter to resolve the width converter by key. FindConverter searches
 * the resources of each element in parentValues first, then the application resources.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    public partial class EchoPage : MvxContentPage<EchoesViewModel>, IDisposable
    {
        private sealed partial class EchoEntryTemplate
        {
            internal object LoadDataTemplate()
            {
                var frame = new Frame
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(8),
                    Padding = new Thickness(10),
                    CornerRadius = 5f
                };
                // Binds to the item itself and passes the string "324" to the converter as its
                // parameter. The converter found by key turns that into the card width.
                frame.SetBinding(VisualElement.WidthRequestProperty,
                    new Binding(".", BindingMode.Default, FindConverter("FlowColumnWidthConverter"), "324"));
                // A dynamic resource, unlike a one-time lookup, recolors the card if the resource
                // is replaced later, such as on a theme change.
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkerBackgroundColor");

                var grid = new Grid
                {
                    RowSpacing = 4
                };
                // 72 is the 64-unit image plus its 4-unit margin on each side (64 + 4 + 4).
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(72) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new DatabaseImage
                {
                    WidthRequest = 64,
                    HeightRequest = 64,
                    Margin = new Thickness(4),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                // The image spans all three rows, so the labels stack to its right in column 1.
                Grid.SetRowSpan(image, 3);
                image.SetBinding(DatabaseImage.DatabaseSourceProperty, new Binding("Image"));
                grid.Children.Add(image);

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel);

                var costLabel = new Label
                {
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Margin = new Thickness(0, -6, 0, 0)
                };
                Grid.SetRow(costLabel, 1);
                Grid.SetColumn(costLabel, 1);
                costLabel.SetBinding(Label.TextProperty, new Binding("CostText"));
                grid.Children.Add(costLabel);

                var descriptionLabel = new Label
                {
                    TextType = TextType.Html,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                Grid.SetRow(descriptionLabel, 2);
                Grid.SetColumn(descriptionLabel, 1);
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                grid.Children.Add(descriptionLabel);

                var doneSwitch = new Switch
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(doneSwitch, 0);
                Grid.SetColumn(doneSwitch, 2);
                // The switch spans only the name and cost rows, so row 2 of column 2 stays empty.
                // The star column then gives the description the width left after the image and
                // the switch.
                Grid.SetRowSpan(doneSwitch, 2);
                doneSwitch.SetBinding(Switch.IsToggledProperty, new Binding("IsDone"));
                grid.Children.Add(doneSwitch);

                frame.Content = grid;
                return frame;
            }

            /// <summary>
            /// Returns the first match by key. A parent earlier in parentValues takes precedence
            /// over later parents and over the application resources.
            /// </summary>
            private IValueConverter FindConverter(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null
                            && element.Resources.TryGetValue(key, out var value))
                        {
                            // The search stops at the first element whose resources contain the
                            // key. If that value is not an IValueConverter, the result is null and
                            // the application resources are not checked.
                            return value as IValueConverter;
                        }
                    }
                }

                if (Application.Current?.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue as IValueConverter;
                }

                // Null is returned when parentValues is null or has no match and the application
                // resources also lack the key.
                return null;
            }
        }
    }
}
