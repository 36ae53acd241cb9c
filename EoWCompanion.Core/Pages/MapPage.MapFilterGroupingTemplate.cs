/*
 * Builds the data template for one map filter group. The template has a header with the group's
 * title and two tinted icons, then a wrapping list of the group's entries. The icons send the page
 * view model's disable-all or enable-all group command, with the group item as the parameter. Each
 * entry's template is picked by a MapFilterEntryDataTemplateSelector, whose four templates
 * FindDataTemplate looks up by key, first in the page resources and then in the application
 * resources.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Templates;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        private DataTemplate CreateMapFilterGroupingTemplate()
        {
            // The factory lambda runs each time the template is instantiated, so every group item
            // gets its own controls and gesture recognizers, with that group item as the binding
            // context.
            return new DataTemplate(() =>
            {
                var root = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };

                var header = new SettingsGrid
                {
                    WidthRequest = 340d,
                    HorizontalOptions = LayoutOptions.Start
                };
                // When the group's ShowTitle is false, the whole header is hidden, buttons
                // included, but the entries below still show.
                header.SetBinding(VisualElement.IsVisibleProperty, "ShowTitle");

                var title = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(title, 0);
                // The title spans columns 0 and 1 and the buttons sit in column 2, so the title
                // does not overlap the icons.
                Grid.SetColumnSpan(title, 2);
                title.SetBinding(Label.TextProperty, "Title");
                header.Children.Add(title);

                var buttons = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(buttons, 2);
                // The enable and disable icons show only when the group's AllBooleanValues is
                // true.
                buttons.SetBinding(VisualElement.IsVisibleProperty, "AllBooleanValues");

                var disableAll = new TintedImage
                {
                    WidthRequest = 24d,
                    HeightRequest = 24d
                };
                disableAll.SetValue(TintedImage.SourceProperty, "Close.png");
                disableAll.SetDynamicResource(TintedImage.ForegroundProperty, "DisableAllMapFilterColor");
                var disableAllTap = new TapGestureRecognizer();
                // The command binding uses the page as its source because the binding context here
                // is the group item, not the view model. The "." parameter binding passes the
                // group item itself to the command.
                disableAllTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.DisableMapFilterGroupCommand", source: this));
                disableAllTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                disableAll.GestureRecognizers.Add(disableAllTap);
                buttons.Children.Add(disableAll);

                var enableAll = new TintedImage
                {
                    WidthRequest = 24d,
                    HeightRequest = 24d
                };
                enableAll.SetValue(TintedImage.SourceProperty, "Accept.png");
                enableAll.SetDynamicResource(TintedImage.ForegroundProperty, "EnableAllMapFilterColor");
                var enableAllTap = new TapGestureRecognizer();
                enableAllTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.EnableMapFilterGroupCommand", source: this));
                enableAllTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                enableAll.GestureRecognizers.Add(enableAllTap);
                buttons.Children.Add(enableAll);

                header.Children.Add(buttons);
                root.Children.Add(header);

                var entries = new ItemsWrap();
                entries.SetBinding(ItemsWrap.ItemsSourceProperty, "Entries");
                entries.SetValue(WrapLayout.ColumnSpacingProperty, 20d);

                // The four templates are looked up each time the lambda runs, and any missing key
                // leaves that selector property null.
                var selector = new MapFilterEntryDataTemplateSelector
                {
                    SpecialDataTemplate = FindDataTemplate("SpecialMapFilterEntryDataTemplate"),
                    SetAllDataTemplate = FindDataTemplate("SetAllFilterEntryDataTemplate"),
                    RegionFilterDataTemplate = FindDataTemplate("RegionMapFilterEntryDataTemplate"),
                    DefaultDataTemplate = FindDataTemplate("DefaultMapFilterEntryDataTemplate")
                };
                entries.SetValue(ItemsWrap.ItemTemplateProperty, selector);

                root.Children.Add(entries);
                return root;
            });
        }

        /// <summary>
        /// If the page has the key but its value is not a DataTemplate, the method returns null
        /// without checking the application resources.
        /// </summary>
        private DataTemplate FindDataTemplate(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as DataTemplate;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as DataTemplate;

            return null;
        }
    }
}
