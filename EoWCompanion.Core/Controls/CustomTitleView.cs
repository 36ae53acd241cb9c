/*
 * Builds a one-row title bar in code with four grid columns: left button, title with details
 * underneath, search bar and settings button. The two middle columns share the free width equally.
 * The parts bind to the bindable properties with this view as source, and changes of Details, Type
 * and the two button commands rerun UpdateParts, which decides what is visible. SearchText flows
 * both ways: typing writes it through the search bar's TextChanged handler, and a value set from
 * outside is copied into the bar. Dispose detaches that handler.
 */
using System;
using System.Windows.Input;
using EoWCompanion.Core.Resources;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// The title bar of a page (NavigationPage.TitleView): title and details, a search bar unless the type is None,
    /// a settings button and a left button, each shown when its command is set.
    /// The text typed goes to SearchText; the search runs (with SearchCommandParameter) when the user confirms it.
    /// </summary>
    public class CustomTitleView : ContentView, IDisposable
    {
        /// <summary>
        /// Only None is checked in this class: it hides the search bar, while Default and
        /// DoneSearch both show it.
        /// </summary>
        public enum SearchType
        {
            None,
            Default,
            DoneSearch
        }

        /// <summary>
        /// Title has no change callback because the title label is always visible and follows it by
        /// binding alone.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(CustomTitleView));
        public static readonly BindableProperty DetailsProperty = BindableProperty.Create(nameof(Details), typeof(string), typeof(CustomTitleView),
            propertyChanged: (b, o, n) => ((CustomTitleView)b).UpdateParts());
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(SearchType), typeof(CustomTitleView), SearchType.Default,
            propertyChanged: (b, o, n) => ((CustomTitleView)b).UpdateParts());
        /// <summary>
        /// Two-way so typed text reaches the bound source. The callback copies an outside value
        /// into the bar, and OnSearchBarTextChanged ignores the echo this causes.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(CustomTitleView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CustomTitleView)b)._searchBar.Text = (string)n);
        public static readonly BindableProperty SearchCommandProperty = BindableProperty.Create(nameof(SearchCommand), typeof(ICommand), typeof(CustomTitleView));
        public static readonly BindableProperty SearchCommandParameterProperty = BindableProperty.Create(nameof(SearchCommandParameter), typeof(object), typeof(CustomTitleView));
        public static readonly BindableProperty SettingsCommandProperty = BindableProperty.Create(nameof(SettingsCommand), typeof(ICommand), typeof(CustomTitleView),
            propertyChanged: (b, o, n) => ((CustomTitleView)b).UpdateParts());
        public static readonly BindableProperty LeftButtonCommandProperty = BindableProperty.Create(nameof(LeftButtonCommand), typeof(ICommand), typeof(CustomTitleView),
            propertyChanged: (b, o, n) => ((CustomTitleView)b).UpdateParts());

        private readonly Label _detailsLabel;
        private readonly SearchBar _searchBar;
        private readonly ImageButton _settingsButton;
        private readonly ImageButton _leftButton;

        public CustomTitleView()
        {
            var titleLabel = new Label { FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            _detailsLabel = new Label { FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), LineBreakMode = LineBreakMode.TailTruncation };
            _detailsLabel.SetBinding(Label.TextProperty, new Binding(nameof(Details), source: this));
            var titleStack = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0, VerticalOptions = LayoutOptions.Center };
            titleStack.Children.Add(titleLabel);
            titleStack.Children.Add(_detailsLabel);

            // The placeholder is looked up by key in AppResources.Culture once, when the view is
            // built, so a later culture change leaves it as it was.
            _searchBar = new SearchBar { Placeholder = AppResources.ResourceManager.GetString("SearchBar_Placeholder", AppResources.Culture) };
            // A search runs through the bar's own SearchCommand, which is bound to this view's
            // command and parameter; typing alone only updates SearchText.
            _searchBar.SetBinding(SearchBar.SearchCommandProperty, new Binding(nameof(SearchCommand), source: this));
            _searchBar.SetBinding(SearchBar.SearchCommandParameterProperty, new Binding(nameof(SearchCommandParameter), source: this));
            _searchBar.TextChanged += OnSearchBarTextChanged;

            _leftButton = new ImageButton { Source = "SystemSettings.png", StyleId = "LeftButton", WidthRequest = 32 };
            _leftButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(LeftButtonCommand), source: this));
            _settingsButton = new ImageButton { Source = "Settings.png", StyleId = "SettingsButton", WidthRequest = 32 };
            _settingsButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(SettingsCommand), source: this));

            var grid = new Grid { ColumnSpacing = 8 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.Children.Add(_leftButton, 0, 0);
            grid.Children.Add(titleStack, 1, 0);
            grid.Children.Add(_searchBar, 2, 0);
            grid.Children.Add(_settingsButton, 3, 0);
            Content = grid;

            // Property callbacks fire only on change, so the defaults need this first pass. It
            // leaves the details hidden, the search bar shown (Type defaults to Default) and both
            // buttons hidden until their commands are set.
            UpdateParts();
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string Details { get => (string)GetValue(DetailsProperty); set => SetValue(DetailsProperty, value); }
        public SearchType Type { get => (SearchType)GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
        public string SearchText { get => (string)GetValue(SearchTextProperty); set => SetValue(SearchTextProperty, value); }
        public ICommand SearchCommand { get => (ICommand)GetValue(SearchCommandProperty); set => SetValue(SearchCommandProperty, value); }
        public object SearchCommandParameter { get => GetValue(SearchCommandParameterProperty); set => SetValue(SearchCommandParameterProperty, value); }
        public ICommand SettingsCommand { get => (ICommand)GetValue(SettingsCommandProperty); set => SetValue(SettingsCommandProperty, value); }
        public ICommand LeftButtonCommand { get => (ICommand)GetValue(LeftButtonCommandProperty); set => SetValue(LeftButtonCommandProperty, value); }

        public void Dispose()
        {
            _searchBar.TextChanged -= OnSearchBarTextChanged;
        }

        private void UpdateParts()
        {
            // Null and empty Details both hide the second line, so the title stands alone.
            _detailsLabel.IsVisible = !string.IsNullOrEmpty(Details);
            _searchBar.IsVisible = Type != SearchType.None;
            _settingsButton.IsVisible = SettingsCommand != null;
            _leftButton.IsVisible = LeftButtonCommand != null;
        }

        // Text the user typed (a change of SearchText itself only updates the search bar).
        private void OnSearchBarTextChanged(object sender, TextChangedEventArgs e)
        {
            // Ordinal equality breaks the loop. When SearchText changes, its callback sets the
            // bar's text, and the bar raises TextChanged with the same value. This handler then
            // returns instead of writing SearchText again.
            if (string.Equals(e.NewTextValue, SearchText, StringComparison.Ordinal))
                return;

            SearchText = e.NewTextValue;
        }
    }
}
