/*
 * Builds the automaton page in code: a list bound to Data, a progress row, an ad row, and a
 * settings overlay that covers the first two rows.
 */
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    using DLToolkit.Forms.Controls;
    using EoWCompanion.Core.Controls;
    using EoWCompanion.Core.Extensions;
    using EoWCompanion.Resources;
    using FFImageLoading.Forms;
    using MvvmCross.Forms.Presenters.Attributes;
    using MvvmCross.Forms.Views;
    using Plugin.Segmented.Control;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class AutomatonPage : MvxContentPage<AutomatonsViewModel>, System.IDisposable
    {
        /// <summary>
        /// The overlay is added after the list and summary, so it draws above them.
        /// </summary>
        private void InitializeComponent()
        {
            string Translate(string key)
            {
                return (string)new TranslateExtension { Text = key }.ProvideValue(null);
            }

            Color StaticColor(string key)
            {
                return (Color)Application.Current.Resources[key];
            }

            SetBinding(TitleProperty, "Title");
            SetDynamicResource(BackgroundColorProperty, "DarkBackgroundColor");

            var entryTemplate = new DataTemplate();
            var entryTemplateLoader = new EntryTemplateLoader
            {
                parentValues = new object[] { entryTemplate, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)entryTemplate).LoadTemplate = entryTemplateLoader.LoadDataTemplate;
            Resources.Add("EntryTemplate", entryTemplate);

            var imageStyle = new Style(typeof(EmbeddedResourceImage));
            imageStyle.Setters.Add(new Setter { Property = EmbeddedResourceImage.DissolutionLibraryTypeProperty, Value = typeof(ResourceAccess) });
            imageStyle.Setters.Add(new Setter { Property = WidthRequestProperty, Value = 16d });
            imageStyle.Setters.Add(new Setter { Property = HeightRequestProperty, Value = 16d });
            Resources.Add(imageStyle);

            var customTitle = new CustomTitleView { Title = Translate("AutomatonsPage_Title") };
            customTitle.SetBinding(CustomTitleView.DetailsProperty, "TitleDetails");
            customTitle.SetValue(CustomTitleView.TypeProperty, CustomTitleView.SearchType.DoneSearch);
            customTitle.SetBinding(CustomTitleView.SearchTextProperty, "Filter");
            customTitle.SetBinding(CustomTitleView.SearchCommandProperty, "SearchCommand");
            customTitle.SetValue(CustomTitleView.SearchCommandParameterProperty, "True");
            customTitle.SetBinding(CustomTitleView.SettingsCommandProperty, "ShowSettingsCommand");
            NavigationPage.SetTitleView(this, customTitle);

            var rootGrid = new Grid { RowSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var dataListView = new ExtendedFlowListView();
            Grid.SetRow(dataListView, 0);
            dataListView.SetBinding(FlowListView.FlowItemsSourceProperty, "Data");
            dataListView.IsGroupingEnabled = false;
            dataListView.FlowColumnTemplate = entryTemplate;
            dataListView.SeparatorVisibility = SeparatorVisibility.None;
            dataListView.HasUnevenRows = true;
            dataListView.FlowColumnExpand = FlowColumnExpand.None;
            dataListView.FlowColumnMinWidth = 340;
            dataListView.SetDynamicResource(BackgroundColorProperty, "DarkBackgroundColor");
            rootGrid.Children.Add(dataListView);

            var checklistSummaryGrid = new Grid();
            Grid.SetRow(checklistSummaryGrid, 1);
            checklistSummaryGrid.SetDynamicResource(BackgroundColorProperty, "DarkerBackgroundColor");

            var progressTextStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 6
            };

            var progressLabel = new Label();
            progressLabel.SetBinding(Label.TextProperty, "ProgressText", BindingMode.OneWay);
            progressLabel.Margin = new Thickness(18, 5, 0, 5);
            progressTextStack.Children.Add(progressLabel);

            var progressImage = new EmbeddedResourceImage { ResolveImageType = true };
            progressImage.SetValue(EmbeddedResourceImage.EmbeddedResourcePathProperty, "show_done");
            progressImage.SetValue(EmbeddedResourceImage.DissolutionLibraryTypeProperty, typeof(ResourceAccess));
            progressImage.WidthRequest = 12;
            progressImage.HeightRequest = 12;
            progressImage.VerticalOptions = LayoutOptions.Center;
            progressTextStack.Children.Add(progressImage);

            checklistSummaryGrid.Children.Add(progressTextStack);
            rootGrid.Children.Add(checklistSummaryGrid);

            var settingsPopupOverlay = new CommandGrid();
            Grid.SetRow(settingsPopupOverlay, 0);
            Grid.SetRowSpan(settingsPopupOverlay, 2);
            settingsPopupOverlay.BackgroundColor = Color.FromHex("#AA000000");
            settingsPopupOverlay.SetBinding(CommandGrid.CommandProperty, "HideSettingsCommand");
            settingsPopupOverlay.SetBinding(IsVisibleProperty, "ShowSettingsPopup");
            settingsPopupOverlay.HorizontalOptions = LayoutOptions.FillAndExpand;
            settingsPopupOverlay.VerticalOptions = LayoutOptions.FillAndExpand;

            var settingsPopupFrame = new Frame
            {
                WidthRequest = 360,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                BackgroundColor = StaticColor("DarkBackgroundColor"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BorderColor = Color.Transparent
            };

            var settingsPopupGrid = new Grid();

            var filterPopupScrollView = new ScrollView();
            filterPopupScrollView.Scrolled += OnSettingsPopupScrollViewScrolled;

            var settingsStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10)
            };

            var settingsTitleLabel = new Label
            {
                Text = Translate("CollectablePage_Popup_Settings_Title"),
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10),
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            settingsStack.Children.Add(settingsTitleLabel);

            var showDoneGrid = new Grid { WidthRequest = 340 };
            showDoneGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            showDoneGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            showDoneGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var showDoneImage = new EmbeddedResourceImage();
            Grid.SetColumn(showDoneImage, 0);
            showDoneImage.ResolveImageType = true;
            showDoneImage.SetValue(EmbeddedResourceImage.EmbeddedResourcePathProperty, "show_done");
            showDoneGrid.Children.Add(showDoneImage);

            var showDoneLabel = new Label();
            Grid.SetColumn(showDoneLabel, 1);
            showDoneLabel.Text = Translate("MapFilterEntry_show_done");
            showDoneLabel.LineBreakMode = LineBreakMode.TailTruncation;
            showDoneLabel.VerticalOptions = LayoutOptions.Center;
            showDoneGrid.Children.Add(showDoneLabel);

            var showDoneControl = new SegmentedControl();
            Grid.SetColumn(showDoneControl, 2);
            showDoneControl.SetBinding(SegmentedControl.SelectedSegmentProperty, "ShowDoneIndex", BindingMode.TwoWay);
            showDoneControl.VerticalOptions = LayoutOptions.Center;
            showDoneControl.Children.Add(new SegmentedControlOption { Text = Translate("MapFilterEntry_show_done_All") });
            showDoneControl.Children.Add(new SegmentedControlOption { Text = Translate("MapFilterEntry_show_done_Undone") });
            showDoneControl.Children.Add(new SegmentedControlOption { Text = Translate("MapFilterEntry_show_done_Done") });
            showDoneGrid.Children.Add(showDoneControl);

            settingsStack.Children.Add(showDoneGrid);

            var settingsButtonGrid = new Grid { Margin = new Thickness(0, 20, 0, 0) };
            settingsButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            settingsButtonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var resetButton = new Button();
            Grid.SetColumn(resetButton, 0);
            resetButton.Text = Translate("CollectablePage_Popup_Settings_Button_Reset");
            resetButton.SetBinding(Button.CommandProperty, "ResetSettingsCommand");
            resetButton.HeightRequest = 40;
            resetButton.Padding = new Thickness(8);
            resetButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            resetButton.BackgroundColor = StaticColor("DarkerBackgroundColor");
            settingsButtonGrid.Children.Add(resetButton);

            var closeButton = new Button();
            Grid.SetColumn(closeButton, 1);
            closeButton.Text = Translate("CollectablePage_Popup_Settings_Button_Close");
            closeButton.SetBinding(Button.CommandProperty, "HideSettingsCommand");
            closeButton.HeightRequest = 40;
            closeButton.Padding = new Thickness(8);
            closeButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            closeButton.BackgroundColor = StaticColor("DarkerBackgroundColor");
            settingsButtonGrid.Children.Add(closeButton);

            settingsStack.Children.Add(settingsButtonGrid);
            filterPopupScrollView.Content = settingsStack;
            settingsPopupGrid.Children.Add(filterPopupScrollView);

            var settingsPopupCloseButton = new CommandGrid();
            settingsPopupCloseButton.SetBinding(CommandGrid.CommandProperty, "HideSettingsCommand");
            settingsPopupCloseButton.VerticalOptions = LayoutOptions.Start;
            settingsPopupCloseButton.HorizontalOptions = LayoutOptions.End;
            settingsPopupCloseButton.Margin = new Thickness(8);

            var closeImage = new TintedImage();
            closeImage.SetValue(TintedImage.SourceProperty, "Close.png");
            closeImage.SetDynamicResource(TintedImage.ForegroundProperty, "DefaultTextColor");
            closeImage.WidthRequest = 24;
            closeImage.HeightRequest = 24;
            settingsPopupCloseButton.Children.Add(closeImage);

            settingsPopupGrid.Children.Add(settingsPopupCloseButton);
            settingsPopupFrame.Content = settingsPopupGrid;
            settingsPopupOverlay.Children.Add(settingsPopupFrame);
            rootGrid.Children.Add(settingsPopupOverlay);

            var adMobGrid = new Grid();
            Grid.SetRow(adMobGrid, 2);
            adMobGrid.SetDynamicResource(BackgroundColorProperty, "DarkerBackgroundColor");
            adMobGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            adMobGrid.HorizontalOptions = LayoutOptions.FillAndExpand;

            var adMobView = new AdMobView();

            var loadingLabel = new Label();
            loadingLabel.SetBinding(Label.TextProperty, new Binding("LoadingMessage", source: adMobView));
            loadingLabel.SetBinding(View.MarginProperty, new Binding("Margin", source: adMobView));
            loadingLabel.SetBinding(HeightRequestProperty, new Binding("HeightRequest", source: adMobView));
            loadingLabel.VerticalTextAlignment = TextAlignment.Center;
            loadingLabel.HorizontalTextAlignment = TextAlignment.Center;
            loadingLabel.LineBreakMode = LineBreakMode.WordWrap;
            loadingLabel.MaxLines = 2;
            loadingLabel.FontSize = 12;
            loadingLabel.FontAttributes = FontAttributes.Bold;
            loadingLabel.Padding = new Thickness(10);
            adMobGrid.Children.Add(loadingLabel);

            adMobView.HorizontalOptions = LayoutOptions.FillAndExpand;
            adMobGrid.Children.Add(adMobView);

            rootGrid.Children.Add(adMobGrid);

            ContentPage = this;
            CustomTitle = customTitle;
            DataListView = dataListView;
            ChecklistSummaryGrid = checklistSummaryGrid;
            ProgressTextStack = progressTextStack;
            SettingsPopupFrame = settingsPopupFrame;
            FilterPopupScrollView = filterPopupScrollView;
            SettingsPopupCloseButton = settingsPopupCloseButton;
            AdMobGrid = adMobGrid;
            AdMobView = adMobView;

            Content = rootGrid;
        }
    }
}
