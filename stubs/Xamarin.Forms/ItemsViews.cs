// Stands in for Xamarin.Forms: DataTemplate, cells, ListView, CollectionView, TableView, SwipeView, menu and toolbar items.
// Items views realize a cell/view per item from their template (a ListView once it is laid out on screen) and keep them as logical children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ElementTemplate : IDataTemplate
    {
        internal ElementTemplate() { }
        internal ElementTemplate(Type type) : this(() => Activator.CreateInstance(type)) { if (type == null) throw new ArgumentNullException(nameof(type)); }
        internal ElementTemplate(Func<object> loadTemplate) { LoadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate)); }

        internal Func<object> LoadTemplate { get; set; }
        Func<object> IDataTemplate.LoadTemplate { get => LoadTemplate; set => LoadTemplate = value; }

        public object CreateContent()
        {
            if (LoadTemplate == null)
                throw new InvalidOperationException("LoadTemplate should not be null");
            if (this is DataTemplateSelector)
                throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            var item = LoadTemplate();
            SetupContent(item);
            return item;
        }

        internal virtual void SetupContent(object item) { }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) : base(type) { }
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate) { }

        public IDictionary<BindableProperty, BindingBase> Bindings { get; } = new Dictionary<BindableProperty, BindingBase>();
        public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();

        /// <summary>
        /// Here SetBinding and SetValue accept a null property or binding without complaint, while
        /// Xamarin.Forms throws ArgumentNullException for them.
        /// </summary>
        public void SetBinding(BindableProperty property, BindingBase binding) { Values.Remove(property); Bindings[property] = binding; }
        public void SetValue(BindableProperty property, object value) { Bindings.Remove(property); Values[property] = value; }

        internal override void SetupContent(object item)
        {
            if (!(item is BindableObject bindable))
                return;
            foreach (var pair in Values)
                bindable.SetValue(pair.Key, pair.Value);
            foreach (var pair in Bindings)
                bindable.SetBinding(pair.Key, pair.Value);
        }

        // The template for an item: a selector picks one, a plain template is itself.
        internal DataTemplate SelectDataTemplate(object item, BindableObject container) =>
            this is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : this;
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var result = OnSelectTemplate(item, container);
            if (result is DataTemplateSelector)
                throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            return result;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public interface IMenuItemController
    {
        void Activate();
    }

    public class MenuItem : Element, IMenuItemController
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuItem));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MenuItem));
        public static readonly BindableProperty IsDestructiveProperty = BindableProperty.Create(nameof(IsDestructive), typeof(bool), typeof(MenuItem), false);
        /// <summary>
        /// In this stub IsEnabled is a plain stored flag with a default of true. Xamarin.Forms
        /// instead keeps a MenuItem's IsEnabled in step with its Command's CanExecute.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(MenuItem), true);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public bool IsDestructive { get => (bool)GetValue(IsDestructiveProperty); set => SetValue(IsDestructiveProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        public event EventHandler Clicked;

        protected virtual void OnClicked() => Clicked?.Invoke(this, EventArgs.Empty);

        // The user picks the item: the command runs (if enabled and it can), then Clicked is raised.
        void IMenuItemController.Activate()
        {
            if (IsEnabled)
                Commands.Execute(Command, CommandParameter);
            OnClicked();
        }
    }

    public class ToolbarItem : MenuItem
    {
        public static readonly BindableProperty OrderProperty = BindableProperty.Create(nameof(Order), typeof(ToolbarItemOrder), typeof(ToolbarItem), ToolbarItemOrder.Default);
        public static readonly BindableProperty PriorityProperty = BindableProperty.Create(nameof(Priority), typeof(int), typeof(ToolbarItem), 0);

        public ToolbarItem() { }
        public ToolbarItem(string name, string icon, Action activated, ToolbarItemOrder order = ToolbarItemOrder.Default, int priority = 0)
        {
            Text = name;
            if (!string.IsNullOrEmpty(icon)) IconImageSource = icon;
            if (activated != null) Clicked += (s, e) => activated();
            Order = order;
            Priority = priority;
        }

        public ToolbarItemOrder Order { get => (ToolbarItemOrder)GetValue(OrderProperty); set => SetValue(OrderProperty, value); }
        public int Priority { get => (int)GetValue(PriorityProperty); set => SetValue(PriorityProperty, value); }
    }

    public abstract class Cell : Element, IElementConfiguration<Cell>
    {
        public const int DefaultCellHeight = 40;
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);

        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Height { get; set; } = -1;
        /// <summary>
        /// This stub ignores the parent's RowHeight and HasUnevenRows, which Xamarin.Forms consults
        /// for cells in a ListView or TableView. Here a Height of 0 or the default of -1 always
        /// gives 40, and a Height of 60 gives 60.
        /// </summary>
        public double RenderHeight => Height > 0 ? Height : DefaultCellHeight;

        public event EventHandler Tapped;
        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        protected virtual void OnTapped() => Tapped?.Invoke(this, EventArgs.Empty);
        protected virtual void OnAppearing() => Appearing?.Invoke(this, EventArgs.Empty);
        protected virtual void OnDisappearing() => Disappearing?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// This does nothing in the stub. In Xamarin.Forms it asks a parent ListView with uneven
        /// rows to measure the cell again.
        /// </summary>
        public void ForceUpdateSize() { }

        public IPlatformElementConfiguration<T, Cell> On<T>() where T : IConfigPlatform => PlatformConfigurations<Cell>.For<T>(this);

        // A tap on the cell itself: the list view (if any) selects and reports it; a cell elsewhere handles it alone.
        public void SendTapped()
        {
            if (!IsEnabled)
                return;
            if (Parent is ListView list)
                list.NotifyRowTapped(this);
            else
                OnTapped();
        }

        internal void SendTappedCore() => OnTapped();
        internal void SendAppearing() => OnAppearing();
        internal void SendDisappearing() => OnDisappearing();
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell));
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(TextCell));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty DetailColorProperty = BindableProperty.Create(nameof(DetailColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextCell));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color DetailColor { get => (Color)GetValue(DetailColorProperty); set => SetValue(DetailColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected override void OnTapped()
        {
            base.OnTapped();
            Commands.Execute(Command, CommandParameter);
        }
    }

    /// <summary>
    /// This ImageCell adds nothing to TextCell, so it has no ImageSource property, unlike the
    /// Xamarin.Forms class.
    /// </summary>
    public class ImageCell : TextCell
    {
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        private View _view;

        public View View
        {
            get => _view;
            set
            {
                if (_view == value)
                    return;
                OnPropertyChanging();
                _view = value;
                SetLogicalChildren(new Element[] { value });
                OnPropertyChanged();
            }
        }
    }

    // Realizes an items source into elements: one per item (groups: a header, then the group's items), reusing the
    // element already made for an item, and follows INotifyCollectionChanged of the source and of each group.
    internal sealed class ItemsRealizer
    {
        private readonly Func<object, Element> _createItem;
        private readonly Func<object, Element> _createGroupHeader;
        private readonly Action _changed;
        private readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
        private List<(object Item, bool IsHeader, Element Element)> _realized = new List<(object, bool, Element)>();

        public ItemsRealizer(Func<object, Element> createItem, Func<object, Element> createGroupHeader, Action changed)
        {
            _createItem = createItem; _createGroupHeader = createGroupHeader; _changed = changed;
        }

        public IEnumerable Source { get; private set; }
        public bool Grouped { get; private set; }
        public IEnumerable<Element> Elements => _realized.Select(r => r.Element);
        public IEnumerable<(object Item, bool IsHeader, Element Element)> Realized => _realized;

        public void Reset(IEnumerable source, bool grouped, bool recreate = false)
        {
            foreach (var ncc in _watched)
                ncc.CollectionChanged -= OnCollectionChanged;
            _watched.Clear();
            Source = source;
            Grouped = grouped;
            if (recreate)
                _realized.Clear();
            Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Device.RunOnMainThread(() => Reset(Source, Grouped));

        private void Watch(object collection)
        {
            if (collection is INotifyCollectionChanged ncc && !_watched.Contains(ncc))
            {
                ncc.CollectionChanged += OnCollectionChanged;
                _watched.Add(ncc);
            }
        }

        private static readonly object NullItem = new object();

        private sealed class SameItem : IEqualityComparer<(bool, object)>
        {
            public bool Equals((bool, object) a, (bool, object) b) => a.Item1 == b.Item1 && ReferenceEquals(a.Item2, b.Item2);
            public int GetHashCode((bool, object) key) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(key.Item2) ^ (key.Item1 ? 1 : 0);
        }

        private void Rebuild()
        {
            var old = new Dictionary<(bool, object), Queue<Element>>(new SameItem());
            foreach (var r in _realized)
            {
                var key = (r.IsHeader, r.Item ?? NullItem);
                if (!old.TryGetValue(key, out var queue))
                    old[key] = queue = new Queue<Element>();
                queue.Enqueue(r.Element);
            }
            Element Reuse(object item, bool header, Func<object, Element> create) =>
                old.TryGetValue((header, item ?? NullItem), out var queue) && queue.Count > 0 ? queue.Dequeue() : create(item);
            var next = new List<(object, bool, Element)>();
            if (Source != null)
            {
                Watch(Source);
                foreach (var item in Source.Cast<object>().ToList())
                {
                    if (!Grouped)
                    {
                        next.Add((item, false, Reuse(item, false, _createItem)));
                        continue;
                    }
                    next.Add((item, true, Reuse(item, true, _createGroupHeader)));
                    Watch(item);
                    if (item is IEnumerable group)
                        foreach (var child in group.Cast<object>().ToList())
                            next.Add((child, false, Reuse(child, false, _createItem)));
                }
            }
            _realized = next;
            _changed();
        }
    }

    public abstract class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).OnItemsChanged());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).OnItemsChanged(true));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        internal abstract void OnItemsChanged(bool recreate = false);
    }

    public enum ListViewSelectionMode { None, Single }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex) { Group = group; Item = item; ItemIndex = itemIndex; }
        public object Group { get; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class ListView : ItemsView<Cell>
    {
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.Create(nameof(IsGroupingEnabled), typeof(bool), typeof(ListView), false,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged(true));
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged(true));
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).UpdateHeaderFooter());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).UpdateHeaderFooter());
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).UpdateHeaderFooter());
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).UpdateHeaderFooter());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (b, o, n) => ((ListView)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create(nameof(SeparatorVisibility), typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(ListView), Color.Default);
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(ListView), false, BindingMode.TwoWay);

        private readonly ItemsRealizer _realizer;
        private Element _headerElement, _footerElement;
        private bool _laidOut;

        public ListView()
        {
            _realizer = new ItemsRealizer(CreateCell, CreateGroupHeaderCell, SyncChildren);
        }

        public bool IsGroupingEnabled { get => (bool)GetValue(IsGroupingEnabledProperty); set => SetValue(IsGroupingEnabledProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public SeparatorVisibility SeparatorVisibility { get => (SeparatorVisibility)GetValue(SeparatorVisibilityProperty); set => SetValue(SeparatorVisibilityProperty, value); }
        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }

        // The realized cells (group header cells included), in order.
        public IReadOnlyList<Cell> TemplatedItems => _realizer.Elements.OfType<Cell>().ToList();

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler<ScrolledEventArgs> Scrolled;

        // As on Android, the rows are made when the list is first laid out on a shown page (the platform's frame), then follow the items.
        internal override void OnItemsChanged(bool recreate = false)
        {
            if (_laidOut)
                _realizer.Reset(ItemsSource, IsGroupingEnabled, recreate);
        }

        internal void SendLaidOut()
        {
            if (_laidOut)
                return;
            _laidOut = true;
            OnItemsChanged(true);
        }

        protected virtual Cell CreateDefault(object item) => new TextCell { Text = item?.ToString() };

        private Element CreateCell(object item)
        {
            var template = ItemTemplate?.SelectDataTemplate(item, this);
            var content = template == null ? CreateDefault(item) : template.CreateContent();
            var cell = content as Cell ?? new ViewCell { View = content as View };
            cell.BindingContext = item;
            return cell;
        }

        private Element CreateGroupHeaderCell(object group)
        {
            Cell cell;
            var template = GroupHeaderTemplate?.SelectDataTemplate(group, this);
            if (template != null)
            {
                var content = template.CreateContent();
                cell = content as Cell ?? new ViewCell { View = content as View };
            }
            else
                cell = new TextCell { Text = group?.ToString() };
            cell.BindingContext = group;
            return cell;
        }

        private void UpdateHeaderFooter()
        {
            // a ListView shows no header (footer) while it has none, whatever its template
            _headerElement = Header == null ? null : Realize(Header, HeaderTemplate);
            _footerElement = Footer == null ? null : Realize(Footer, FooterTemplate);
            SyncChildren();
        }

        internal static Element Realize(object value, DataTemplate template)
        {
            if (value is Element element)
                return element;
            if (value == null && template == null)
                return null;
            if (template != null)
            {
                var content = template.SelectDataTemplate(value, null).CreateContent() as Element;
                if (content != null && value != null)
                    content.BindingContext = value;
                return content;
            }
            return new Label { Text = value.ToString() };
        }

        private void SyncChildren() => SetLogicalChildren(new[] { _headerElement }.Concat(_realizer.Elements).Concat(new[] { _footerElement }));

        internal override IEnumerable<VisualElement> SizedChildren => LogicalChildren.Select(c => c is ViewCell cell ? cell.View : c).OfType<VisualElement>();

        private void OnSelectedItemChanged(object item)
        {
            var index = _realizer.Realized.Where(r => !r.IsHeader).Select(r => r.Item).ToList().IndexOf(item);
            ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item, index));
        }

        // A tap on a realized cell: selects its item (unless selection is off), runs the cell's tap, raises ItemTapped.
        public void NotifyRowTapped(Cell cell)
        {
            var realized = _realizer.Realized.ToList();
            var entry = realized.FirstOrDefault(r => r.Element == cell);
            if (entry.Element == null || entry.IsHeader)
            {
                cell.SendTappedCore();
                return;
            }
            object group = null;
            if (_realizer.Grouped)
                group = realized.Take(realized.IndexOf(entry)).LastOrDefault(r => r.IsHeader).Item;
            var index = realized.Where(r => !r.IsHeader).ToList().IndexOf(entry);
            if (SelectionMode != ListViewSelectionMode.None)
                SetValueFromRenderer(SelectedItemProperty, entry.Item);
            cell.SendTappedCore();
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(group, entry.Item, index));
        }

        public void ScrollTo(object item, ScrollToPosition position, bool animated) => ScrollTo(item, null, position, animated);

        /// <summary>
        /// The stub ignores group, position and animated, and raises Scrolled at once with a
        /// vertical offset of the item's realized index times 40. In Xamarin.Forms the platform
        /// does the scrolling and raises Scrolled. The index here counts group header rows too:
        /// with grouping on, the first item under the first header is at index 1, giving 40. An
        /// item that is not found gives -1, clamped to 0.
        /// </summary>
        public void ScrollTo(object item, object group, ScrollToPosition position, bool animated)
        {
            var index = _realizer.Realized.Select(r => r.Item).ToList().IndexOf(item);
            Scrolled?.Invoke(this, new ScrolledEventArgs(0, Math.Max(0, index) * Cell.DefaultCellHeight));
        }
    }

    public interface IItemsLayout { }

    public abstract class ItemsLayout : BindableObject, IItemsLayout
    {
        protected ItemsLayout([Parameter("Orientation")] ItemsLayoutOrientation orientation) { Orientation = orientation; }
        public ItemsLayoutOrientation Orientation { get; }
    }

    public class LinearItemsLayout : ItemsLayout
    {
        public static readonly IItemsLayout Vertical = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);
        public static readonly IItemsLayout Horizontal = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(LinearItemsLayout), 0d);

        public LinearItemsLayout([Parameter("Orientation")] ItemsLayoutOrientation orientation) : base(orientation) { }
        public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IReadOnlyList<object> previousSelection, IReadOnlyList<object> currentSelection)
        {
            PreviousSelection = previousSelection; CurrentSelection = currentSelection;
        }

        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }

    public class ItemsViewScrolledEventArgs : EventArgs
    {
        public double VerticalOffset { get; set; }
        public int FirstVisibleItemIndex { get; set; }
        public int LastVisibleItemIndex { get; set; }
    }

    public class CollectionView : ItemsView<View>
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(CollectionView), null,
            propertyChanged: (b, o, n) => ((CollectionView)b).UpdateHeaderFooter());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(CollectionView), null,
            propertyChanged: (b, o, n) => ((CollectionView)b).UpdateHeaderFooter());
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(CollectionView), null,
            propertyChanged: (b, o, n) => ((CollectionView)b).UpdateHeaderFooter());
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(CollectionView), null,
            propertyChanged: (b, o, n) => ((CollectionView)b).UpdateHeaderFooter());
        public static readonly BindableProperty ItemsLayoutProperty = BindableProperty.Create(nameof(ItemsLayout), typeof(IItemsLayout), typeof(CollectionView), LinearItemsLayout.Vertical);
        public static readonly BindableProperty ItemSizingStrategyProperty = BindableProperty.Create(nameof(ItemSizingStrategy), typeof(ItemSizingStrategy), typeof(CollectionView), ItemSizingStrategy.MeasureAllItems);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(CollectionView), SelectionMode.None);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CollectionView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CollectionView)b).OnSelectedItemChanged(o, n));
        public static readonly BindableProperty IsGroupedProperty = BindableProperty.Create(nameof(IsGrouped), typeof(bool), typeof(CollectionView), false,
            propertyChanged: (b, o, n) => ((CollectionView)b).OnItemsChanged(true));
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(CollectionView), null,
            propertyChanged: (b, o, n) => ((CollectionView)b).OnItemsChanged(true));

        private readonly ItemsRealizer _realizer;
        private Element _headerElement, _footerElement;

        public CollectionView()
        {
            _realizer = new ItemsRealizer(CreateItemView, CreateGroupHeader, SyncChildren);
        }

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public IItemsLayout ItemsLayout { get => (IItemsLayout)GetValue(ItemsLayoutProperty); set => SetValue(ItemsLayoutProperty, value); }
        public ItemSizingStrategy ItemSizingStrategy { get => (ItemSizingStrategy)GetValue(ItemSizingStrategyProperty); set => SetValue(ItemSizingStrategyProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsGrouped { get => (bool)GetValue(IsGroupedProperty); set => SetValue(IsGroupedProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<ItemsViewScrolledEventArgs> Scrolled;

        internal override void OnItemsChanged(bool recreate = false) => _realizer.Reset(ItemsSource, IsGrouped, recreate);

        private Element CreateItemView(object item)
        {
            var template = ItemTemplate?.SelectDataTemplate(item, this);
            var view = template == null ? new Label { Text = item?.ToString() } : template.CreateContent() as Element;
            if (view is ViewCell cell)
                view = cell.View;
            if (view != null)
                view.BindingContext = item;
            return view;
        }

        private Element CreateGroupHeader(object group)
        {
            var view = GroupHeaderTemplate == null ? new Label { Text = group?.ToString() } : GroupHeaderTemplate.SelectDataTemplate(group, this).CreateContent() as Element;
            if (view != null)
                view.BindingContext = group;
            return view;
        }

        private void UpdateHeaderFooter()
        {
            _headerElement = ListView.Realize(Header, HeaderTemplate);
            _footerElement = ListView.Realize(Footer, FooterTemplate);
            SyncChildren();
        }

        private void SyncChildren() => SetLogicalChildren(new[] { _headerElement }.Concat(_realizer.Elements).Concat(new[] { _footerElement }));

        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            var previous = oldValue == null ? new object[0] : new[] { oldValue };
            var current = newValue == null ? new object[0] : new[] { newValue };
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(previous, current));
        }

        // A tap on a realized item: selects it when selection is on (as the platform does).
        public void SendItemTapped(object item)
        {
            if (SelectionMode != SelectionMode.None)
                SetValueFromRenderer(SelectedItemProperty, item);
        }

        /// <summary>
        /// The stub ignores group, position and animate, and raises only a Scrolled event. That
        /// event carries the item's realized index, with header rows counted and an unfound item
        /// clamped to 0, as FirstVisibleItemIndex, and its other fields stay 0. In Xamarin.Forms
        /// the platform scrolls and reports the actual visible range.
        /// </summary>
        public void ScrollTo(object item, object group = null, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true) =>
            Scrolled?.Invoke(this, new ItemsViewScrolledEventArgs { FirstVisibleItemIndex = Math.Max(0, _realizer.Realized.Select(r => r.Item).ToList().IndexOf(item)) });

        /// <summary>
        /// The stub ignores groupIndex, position and animate, and reports the given index
        /// unchecked, even a negative or out-of-range one, as FirstVisibleItemIndex.
        /// </summary>
        public void ScrollTo(int index, int groupIndex = -1, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true) =>
            Scrolled?.Invoke(this, new ItemsViewScrolledEventArgs { FirstVisibleItemIndex = index });

    }

    public abstract class TableSectionBase : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TableSectionBase));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TableSectionBase), Color.Default);

        protected TableSectionBase() { }
        protected TableSectionBase(string title) { Title = title; }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }

    public abstract class TableSectionBase<T> : TableSectionBase, IList<T>, INotifyCollectionChanged where T : BindableObject
    {
        private readonly ObservableCollection<T> _children = new ObservableCollection<T>();

        protected TableSectionBase() { _children.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, e); }
        protected TableSectionBase(string title) : base(title) { _children.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, e); }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void Add(T item) => _children.Add(item);
        public void Add(IEnumerable<T> items) { foreach (var item in items) _children.Add(item); }
        public void Clear() => _children.Clear();
        public bool Contains(T item) => _children.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _children.CopyTo(array, arrayIndex);
        public int Count => _children.Count;
        bool ICollection<T>.IsReadOnly => false;
        public bool Remove(T item) => _children.Remove(item);
        public IEnumerator<T> GetEnumerator() => _children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public int IndexOf(T item) => _children.IndexOf(item);
        public void Insert(int index, T item) => _children.Insert(index, item);
        public T this[int index] { get => _children[index]; set => _children[index] = value; }
        public void RemoveAt(int index) => _children.RemoveAt(index);
    }

    public sealed class TableSection : TableSectionBase<Cell>
    {
        public TableSection() { }
        public TableSection(string title) : base(title) { }
    }

    public sealed class TableRoot : TableSectionBase<TableSection>
    {
        public TableRoot() { }
        public TableRoot(string title) : base(title) { }
    }

    [ContentProperty(nameof(Root))]
    public class TableView : View
    {
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(TableView), -1);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(TableView), false);

        private TableRoot _root;

        public TableView() : this(null) { }
        public TableView(TableRoot root) { Root = root ?? new TableRoot(); }

        public TableIntent Intent { get; set; } = TableIntent.Data;
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }

        public TableRoot Root
        {
            get => _root;
            set
            {
                if (_root != null)
                    Unwatch(_root);
                _root = value;
                if (_root != null)
                {
                    _root.CollectionChanged += OnRootChanged;
                    foreach (var section in _root)
                        section.CollectionChanged += OnSectionChanged;
                }
                SyncChildren();
                OnPropertyChanged();
            }
        }

        private void Unwatch(TableRoot root)
        {
            root.CollectionChanged -= OnRootChanged;
            foreach (var section in root)
                section.CollectionChanged -= OnSectionChanged;
        }

        private void OnRootChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (TableSection section in e.OldItems ?? new TableSection[0])
                section.CollectionChanged -= OnSectionChanged;
            foreach (TableSection section in e.NewItems ?? new TableSection[0])
                section.CollectionChanged += OnSectionChanged;
            SyncChildren();
        }

        private void OnSectionChanged(object sender, NotifyCollectionChangedEventArgs e) => SyncChildren();

        private void SyncChildren() => SetLogicalChildren(_root == null ? Enumerable.Empty<Element>() : _root.SelectMany(s => s).Cast<Element>());
    }

    public interface ISwipeItem
    {
        bool IsVisible { get; set; }
        ICommand Command { get; set; }
        object CommandParameter { get; set; }
        event EventHandler<EventArgs> Invoked;
    }

    public class SwipeItem : MenuItem, ISwipeItem
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(SwipeItem), Color.Default);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(SwipeItem), true);

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        public event EventHandler<EventArgs> Invoked;

        public void OnInvoked()
        {
            ((IMenuItemController)this).Activate();
            Invoked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SwipeItemView : ContentView, ISwipeItem
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SwipeItemView));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SwipeItemView));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event EventHandler<EventArgs> Invoked;

        public void OnInvoked()
        {
            Commands.Execute(Command, CommandParameter);
            Invoked?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty("Items")]
    public class SwipeItems : Element, IList<ISwipeItem>, INotifyCollectionChanged
    {
        private readonly ObservableCollection<ISwipeItem> _items = new ObservableCollection<ISwipeItem>();

        public SwipeItems() { _items.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, e); }
        public SwipeItems(IEnumerable<ISwipeItem> swipeItems) : this() { foreach (var item in swipeItems) _items.Add(item); }

        public IList<ISwipeItem> Items => this;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ISwipeItem this[int index] { get => _items[index]; set => _items[index] = value; }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(ISwipeItem item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(ISwipeItem item) => _items.Contains(item);
        public void CopyTo(ISwipeItem[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<ISwipeItem> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public int IndexOf(ISwipeItem item) => _items.IndexOf(item);
        public void Insert(int index, ISwipeItem item) => _items.Insert(index, item);
        public bool Remove(ISwipeItem item) => _items.Remove(item);
        public void RemoveAt(int index) => _items.RemoveAt(index);
    }

    // The swipe items are logical children after the content, so a device can reach (and invoke) them.
    public class SwipeView : ContentView
    {
        public static readonly BindableProperty LeftItemsProperty = BindableProperty.Create(nameof(LeftItems), typeof(SwipeItems), typeof(SwipeView), null, propertyChanged: OnItemsChanged);
        public static readonly BindableProperty RightItemsProperty = BindableProperty.Create(nameof(RightItems), typeof(SwipeItems), typeof(SwipeView), null, propertyChanged: OnItemsChanged);
        public static readonly BindableProperty TopItemsProperty = BindableProperty.Create(nameof(TopItems), typeof(SwipeItems), typeof(SwipeView), null, propertyChanged: OnItemsChanged);
        public static readonly BindableProperty BottomItemsProperty = BindableProperty.Create(nameof(BottomItems), typeof(SwipeItems), typeof(SwipeView), null, propertyChanged: OnItemsChanged);

        public SwipeItems LeftItems { get => (SwipeItems)GetValue(LeftItemsProperty); set => SetValue(LeftItemsProperty, value); }
        public SwipeItems RightItems { get => (SwipeItems)GetValue(RightItemsProperty); set => SetValue(RightItemsProperty, value); }
        public SwipeItems TopItems { get => (SwipeItems)GetValue(TopItemsProperty); set => SetValue(TopItemsProperty, value); }
        public SwipeItems BottomItems { get => (SwipeItems)GetValue(BottomItemsProperty); set => SetValue(BottomItemsProperty, value); }

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SwipeView)bindable;
            if (oldValue is SwipeItems o)
                o.CollectionChanged -= view.OnSwipeItemsChanged;
            if (newValue is SwipeItems n)
                n.CollectionChanged += view.OnSwipeItemsChanged;
            view.OnContentChanged();
        }

        private void OnSwipeItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => OnContentChanged();

        internal override void OnContentChanged()
        {
            var items = new[] { LeftItems, RightItems, TopItems, BottomItems }.Where(i => i != null).SelectMany(i => i).OfType<Element>();
            SetLogicalChildren(new Element[] { Content }.Concat(items));
        }
    }
}
