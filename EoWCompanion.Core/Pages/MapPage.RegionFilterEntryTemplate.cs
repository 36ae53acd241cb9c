/*
 * Builds the row template for map filter entries: a three-column grid holding an icon, a name and
 * a value picker, each bound by property name to a MapFilterEntry binding context. Only the
 * picker's selected index is bound two-way, so a user's choice is written back to the entry.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Model;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels;
using Mapsui.UI.Forms;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Plugin.InAppBilling;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        private static DataTemplate CreateMapFilterEntryTemplate()
        {
            // The factory delegate runs once per row created from the template, so every row gets
            // its own grid and controls.
            return new DataTemplate(() =>
            {
                var grid = new Grid { WidthRequest = 340d };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The icon and name columns size to their content, and the picker column takes
                // whatever remains of the 340-unit width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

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

                var valuePicker = new AlignedPicker
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                    TextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(valuePicker, 2);
                valuePicker.SetBinding(Picker.ItemsSourceProperty, nameof(MapFilterEntry.TranslatedValues));
                // TwoWay makes a selection in the picker set CurrentValueIndex on the entry, and a
                // change to that index move the picker's selection.
                valuePicker.SetBinding(Picker.SelectedIndexProperty, nameof(MapFilterEntry.CurrentValueIndex), BindingMode.TwoWay);
                grid.Children.Add(valuePicker);

                return grid;
            });
        }
	}
}
