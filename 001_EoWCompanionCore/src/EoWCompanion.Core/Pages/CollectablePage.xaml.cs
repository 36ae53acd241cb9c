using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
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
            return $"{nameof(CollectableViewModel.SelectedEntry)}.{property}";
        }

        private void InitializeComponent()
        {
            this.SetBinding(TitleProperty, nameof(CollectableViewModel.TabTitle));
            this.SetBinding(IconImageSourceProperty, nameof(CollectableViewModel.Icon));

            DataListView = new ExtendedFlowListView();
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

            var additionalDataLabel = new Label();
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
            guideButton.SetBinding(Button.TextProperty, SelectedEntryPath(nameof(MapEntry.Guide)));

            var mapButton = new Button();
            mapButton.SetBinding(Button.CommandProperty, nameof(CollectableViewModel.NavigateToMapCommand));
            mapButton.SetBinding(Button.CommandParameterProperty, nameof(CollectableViewModel.SelectedEntry));

            PopupCloseButton = new CommandGrid();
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
            SettingsPopupCloseButton = new CommandGrid();
            SettingsPopupCloseButton.SetBinding(CommandGrid.CommandProperty, nameof(CollectableViewModel.HideSettingsCommand));

            var settingsPopupOverlay = new Grid();
            settingsPopupOverlay.SetBinding(IsVisibleProperty, nameof(CollectableViewModel.ShowSettingsPopup));

            var showDoneControl = new SegmentedControl();
            showDoneControl.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(CollectableViewModel.ShowDoneIndex));

            var sortOrderControl = new SegmentedControl();
            sortOrderControl.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(CollectableViewModel.SortOrderIndex));

            FilterPopupScrollView = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        showDoneControl,
                        sortOrderControl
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
    }
}
