/*
 * Builds the row layout for one map filter entry: an icon, a name and a segmented selector of the
 * entry's possible values, side by side in a fixed-width grid. Each binding uses a property name
 * of MapFilterEntry, so it resolves against an entry set as the row's binding context, and the
 * selector writes the user's choice back to that entry.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Services;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using Mapsui.Layers;
using Mapsui.Projection;
using Mapsui.Utilities;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Mapsui;
using Mapsui.Geometries;
using Mapsui.Providers;
using Plugin.Segmented.Control;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MapControl = Mapsui.UI.Forms.MapControl;

namespace EoWCompanion.Core.Pages
{
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        /// <summary>
        /// Static because the template uses no page state, and each call returns a new
        /// DataTemplate.
        /// </summary>
        private static DataTemplate CreateFilterEntryTemplate()
        {
            // The factory runs once for each row created, so every row gets its own controls.
            return new DataTemplate(() =>
            {
                // The two Auto columns shrink to fit the icon and the name, and the Star column
                // gives the selector whatever is left of the 340 width.
                var grid = new Grid
                {
                    WidthRequest = 340,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var icon = new EmbeddedResourceImage();
                Grid.SetColumn(icon, 0);
                icon.SetBinding(EmbeddedResourceImage.EmbeddedResourcePathProperty, nameof(MapFilterEntry.Icon));
                grid.Children.Add(icon);

                var nameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, nameof(MapFilterEntry.Name));
                grid.Children.Add(nameLabel);

                var valueSelector = new SegmentedControl
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(SegmentedControl)),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(valueSelector, 2);
                // CurrentValueIndex is read as a position among these segments, so it must index
                // into TranslatedValues.
                valueSelector.SetBinding(SegmentedControl.ItemsSourceProperty, nameof(MapFilterEntry.TranslatedValues));
                // TwoWay so that tapping a segment updates CurrentValueIndex on the entry, not
                // just the control.
                valueSelector.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(MapFilterEntry.CurrentValueIndex), BindingMode.TwoWay);
                grid.Children.Add(valueSelector);

                return grid;
            });
        }
    }
}
