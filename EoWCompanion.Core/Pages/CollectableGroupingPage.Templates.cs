/*
 * Builds two Xamarin.Forms data templates, each producing a padded Grid holding one centered,
 * word-wrapped Label that shows the item itself. The title template uses bold text in the
 * TextColor resource, while the caption template uses micro-sized text in LightTextColor.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages {
    public partial class CollectableGroupingPage {
        private static DataTemplate CreateTitleTemplate() {
            // The factory runs for each realized item, so every item gets its own Grid and Label
            // instances.
            return new DataTemplate(() => {
                Grid grid = new Grid {
                    Padding = new Thickness(10.0, 20.0)
                };
                Label label = new Label {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // Path "." binds the whole item rather than one of its properties.
                label.SetBinding(Label.TextProperty, ".");
                // A dynamic resource keeps following "TextColor" if that resource is replaced
                // later.
                label.SetDynamicResource(Label.TextColorProperty, "TextColor");
                grid.Children.Add(label);
                return grid;
            });
        }

        private static DataTemplate CreateCaptionTemplate() {
            return new DataTemplate(() => {
                Grid grid = new Grid {
                    Padding = Device.RuntimePlatform == Device.iOS
                        ? new Thickness(20.0, 30.0, 20.0, 20.0)
                        : new Thickness(20.0)
                };
                Label label = new Label {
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
}
