/*
 * Builds the collectable page's view tree in code: a bound flow list between a progress label and
 * an ad strip, with an entry-detail popup and a settings popup overlaid in a root grid. Popup
 * visibility and every action come from view model properties and commands through bindings.
 */
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;
using Plugin.Segmented.Control;
using System;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    public partial class CollectablePage : MvxContentPage<CollectableViewModel>, IDisposable
    {
        private static string SelectedEntryPath(string property)
        {
            // For example, "Name" becomes "SelectedEntry.Name", so popup controls follow whichever
            // entry is selected.
            return $"{nameof(CollectableViewModel.SelectedEntry)}.{property}";
        }

        /// <summary>
        /// The root grid adds the settings overlay last, so it draws above the entry popup and the
        /// main layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetBinding(TitleProperty, nameof(CollectableViewModel.TabTitle));
            this.SetBinding(IconImageSourceProperty, nameof(CollectableViewModel.Icon));

            DataListView = new ExtendedFlowListView
            {
                HasUnevenRows = true,
                FlowColumnTemplate = new DataTemplate(CreateEntryView),
                HeaderTemplate = CreateTitleTemplate(),
                FooterTemplate = CreateCaptionTemplate()
            };
            DataListView.SetBinding(FlowListView.FlowItemsSourceProperty, nameof(CollectableViewModel.Data));
            DataListView.SetBinding(ListView.HeaderProperty, nameof(CollectableViewModel.Header));
            DataListView.SetBinding(ListView.FooterProperty, nameof(CollectableViewModel.Footer));

            var progressLabel = new Label();
            progressLabel.SetBinding(Label.TextProperty, nameof(CollectableViewModel.ProgressText));

            ChecklistSummaryGrid = new Grid();
            ChecklistSummaryGrid.Children.Add(progressLabel);

            AdMobView = new AdMobView();
            AdMobGrid = new Grid();
            AdMobGrid.Children.Add(AdMobView);

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            mainGrid.Children.Add(ChecklistSummaryGrid, 0, 0);
            mainGrid.Children.Add(DataListView, 0, 1);
            mainGrid.Children.Add(AdMobGrid, 0, 2);

            /* Entry popup */
            var entryPopupOverlay = new Grid();
            var entryPopupTap = new TapGestureRecognizer();
            entryPopupTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CollectableViewModel.HideMapEntryCommand));
            entryPopupOverlay.GestureRecognizers.Add(entryPopupTap);
            entryPopupOverlay.SetBinding(IsVisibleProperty, nameof(CollectableViewModel.ShowEntryPopup));

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, SelectedEntryPath(nameof(MapEntry.Name)));

            var userGeneratedMarker = new BoxView();
            userGeneratedMarker.SetBinding(IsVisibleProperty, SelectedEntryPath(nameof(MapEntry.IsUserGenerated)));

            var regionLabel = new Label();
            regionLabel.SetBinding(Label.TextProperty, SelectedEntryPath(nameof(MapEntry.Region)));
            regionLabel.SetBinding(IsVisibleProperty, SelectedEntryPath(nameof(MapEntry.HasRegion)));

            var additionalDataLabel = new Label { TextType = TextType.Html };
            additionalDataLabel.SetBinding(Label.TextProperty, SelectedEntryPath(nameof(MapEntry.AdditionalData)));
            additionalDataLabel.SetBinding(IsVisibleProperty, SelectedEntryPath(nameof(MapEntry.HasAdditionalData)));

            var entryImage = new Image();
            entryImage.SetBinding(Image.SourceProperty, SelectedEntryPath(nameof(MapEntry.Image)));

            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(Label.TextProperty, SelectedEntryPath(nameof(MapEntry.Description)));

            var userGeneratedSeparator = new BoxView();
            userGeneratedSeparator.SetBinding(IsVisibleProperty, SelectedEntryPath(nameof(MapEntry.IsUserGenerated)));

            var doneSwitch = new Switch();
            doneSwitch.SetBinding(Switch.IsToggledProperty, SelectedEntryPath(nameof(MapEntry.IsDone)));

            var guideButton = new Button();
            guideButton.SetBinding(Button.CommandProperty, nameof(CollectableViewModel.OpenGuideCommand));
            guideButton.SetBinding(Button.CommandParameterProperty, nameof(CollectableViewModel.SelectedEntry));
            guideButton.Text = AppResources.GuideSelectionPage_Title;

            var mapButton = new Button { Text = AppResources.MapPage_Title };
            mapButton.SetBinding(Button.CommandProperty, nameof(CollectableViewModel.NavigateToMapCommand));
            mapButton.SetBinding(Button.CommandParameterProperty, nameof(CollectableViewModel.SelectedEntry));

            PopupCloseButton = new CommandGrid { Children = { new Label { Text = AppResources.ResourceManager.GetString("CollectablePage_Popup_Settings_Button_Close") } } };
            PopupCloseButton.SetBinding(CommandGrid.CommandProperty, nameof(CollectableViewModel.HideMapEntryCommand));

            PopupScrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        userGeneratedMarker,
                        regionLabel,
                        additionalDataLabel,
                        entryImage,
                        descriptionLabel,
                        userGeneratedSeparator,
                        doneSwitch,
                        guideButton,
                        mapButton,
                        PopupCloseButton
                    }
                }
            };

            PopupFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = PopupScrollView
            };

            var entryPopupSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Down };
            entryPopupSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty, nameof(CollectableViewModel.HideMapEntryCommand));
            PopupFrame.GestureRecognizers.Add(entryPopupSwipe);

            entryPopupOverlay.Children.Add(PopupFrame);

            /* Settings popup */
            SettingsPopupCloseButton = new CommandGrid { Children = { new Label { Text = AppResources.ResourceManager.GetString("CollectablePage_Popup_Settings_Button_Close") } } };
            SettingsPopupCloseButton.SetBinding(CommandGrid.CommandProperty, nameof(CollectableViewModel.HideSettingsCommand));

            var settingsPopupOverlay = new Grid();
            settingsPopupOverlay.SetBinding(IsVisibleProperty, nameof(CollectableViewModel.ShowSettingsPopup));

            var showDoneControl = new SegmentedControl
            {
                Children =
                {
                    new SegmentedControlOption { Text = AppResources.MapFilterEntry_show_done_All },
                    new SegmentedControlOption { Text = AppResources.MapFilterEntry_show_done_Undone },
                    new SegmentedControlOption { Text = AppResources.MapFilterEntry_show_done_Done }
                }
            };
            showDoneControl.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(CollectableViewModel.ShowDoneIndex));

            var sortOrderControl = new SegmentedControl
            {
                Children =
                {
                    new SegmentedControlOption { Text = "A-Z" },
                    new SegmentedControlOption { Text = "Z-A" }
                }
            };
            sortOrderControl.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(CollectableViewModel.SortOrderIndex));

            var resetButton = new Button { Text = AppResources.ResourceManager.GetString("CollectablePage_Popup_Settings_Button_Reset") };
            resetButton.SetBinding(Button.CommandProperty, nameof(CollectableViewModel.ResetSettingsCommand));

            FilterPopupScrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        showDoneControl,
                        sortOrderControl,
                        resetButton
                    }
                }
            };

            SettingsPopupFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = new StackLayout
                {
                    Children =
                    {
                        SettingsPopupCloseButton,
                        FilterPopupScrollView
                    }
                }
            };

            settingsPopupOverlay.Children.Add(SettingsPopupFrame);

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(entryPopupOverlay);
            rootGrid.Children.Add(settingsPopupOverlay);

            Content = rootGrid;
        }

        // an entry of the list: its image, name and description, and whether it is collected
        private static View CreateEntryView()
        {
            var image = new Image { WidthRequest = 48, HeightRequest = 48 };
            image.SetBinding(Image.SourceProperty, nameof(MapEntry.Image));

            var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, nameof(MapEntry.Name));

            var descriptionLabel = new Label { FontSize = 12 };
            descriptionLabel.SetBinding(Label.TextProperty, nameof(MapEntry.Description));

            var doneCheckBox = new CheckBox();
            doneCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(MapEntry.IsDone));

            // Each cell gets a new frame whose bindings resolve against that cell's entry.
            return new Frame
            {
                Margin = 8,
                Padding = 10,
                Content = new StackLayout { Children = { image, nameLabel, descriptionLabel, doneCheckBox } }
            };
        }
    }
}
