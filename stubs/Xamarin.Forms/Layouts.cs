// Stands in for Xamarin.Forms: layouts (Layout<T>, Grid, StackLayout, ContentView, Frame, ScrollView).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface IViewContainer<T> where T : VisualElement
    {
        IList<T> Children { get; }
    }

    public abstract class Layout : View, IPaddingElement
    {
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);
        public static readonly BindableProperty CascadeInputTransparentProperty = BindableProperty.Create(nameof(CascadeInputTransparent), typeof(bool), typeof(Layout), true);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness),
            propertyChanged: (b, o, n) => ((Layout)b).ArrangeChildren());

        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty); set => SetValue(IsClippedToBoundsProperty, value); }
        public bool CascadeInputTransparent { get => (bool)GetValue(CascadeInputTransparentProperty); set => SetValue(CascadeInputTransparentProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }


        internal override void ArrangeChildren()
        {
            if (Width < 0)
                return;
            var p = Padding;
            LayoutChildren(p.Left, p.Top, Math.Max(0, Width - p.HorizontalThickness), Math.Max(0, Height - p.VerticalThickness));
        }

        protected abstract void LayoutChildren(double x, double y, double width, double height);


        protected void UpdateChildrenLayout() => ArrangeChildren();

        public static void LayoutChildIntoBoundingRegion(VisualElement child, Rectangle region) => child.LayoutInRegion(region);

        internal void LayoutAll(double x, double y, double width, double height)
        {
            foreach (var child in SizedChildren.ToList())
                child.LayoutInRegion(new Rectangle(x, y, width, height));
        }
    }

    // Children of a layout: every change makes them the layout's logical children.
    public class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        internal ElementCollection(Element owner, Func<IEnumerable<Element>> logical)
        {
            CollectionChanged += (s, e) => owner.SetLogicalChildren(logical());
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout, IViewContainer<T> where T : View
    {
        private readonly ElementCollection<T> _children;

        protected Layout()
        {
            _children = CreateChildren();
        }

        internal virtual ElementCollection<T> CreateChildren() => new ElementCollection<T>(this, () => _children);

        public IList<T> Children => _children;

        protected virtual void OnAdded(T view) { }
        protected virtual void OnRemoved(T view) { }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is T view)
                OnAdded(view);
        }

        protected override void OnChildRemoved(Element child)
        {
            base.OnChildRemoved(child);
            if (child is T view)
                OnRemoved(view);
        }

        /// <summary>
        /// Every child is laid out over the whole padded region, so in this stub StackLayout
        /// ignores Orientation and Spacing and Grid ignores rows, columns, spans and definitions;
        /// in Xamarin.Forms, StackLayout stacks its children and Grid places each child in its
        /// cells.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height) => LayoutAll(x, y, width, height);
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackLayout), 6d);

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
    }

    public interface IGridList<T> : IList<T> where T : View
    {
        void Add(View view, int left, int top);
        void Add(View view, int left, int right, int top, int bottom);
        void AddHorizontal(View view);
        void AddVertical(View view);
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0, validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1, validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0, validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1, validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: b => new ColumnDefinitionCollection());

        private sealed class GridChildren : ElementCollection<View>, IGridList<View>
        {
            private readonly Grid _grid;
            public GridChildren(Grid grid) : base(grid, () => grid.Children) { _grid = grid; }

            public void Add(View view, int left, int top)
            {
                SetRow(view, top);
                SetColumn(view, left);
                Add(view);
            }

            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetRow(view, top);
                SetColumn(view, left);
                // Spans of zero or less are raised to 1 here and negative left or top values are
                // passed on unchecked, whereas Xamarin.Forms throws ArgumentOutOfRangeException
                // when left or top is negative or when right is not greater than left or bottom
                // not greater than top.
                SetRowSpan(view, Math.Max(1, bottom - top));
                SetColumnSpan(view, Math.Max(1, right - left));
                Add(view);
            }

            public void AddHorizontal(View view)
            {
                // Only the largest existing Column is used, so a child's ColumnSpan is ignored and
                // the new view's row stays unchanged; in Xamarin.Forms the new view starts after
                // the last column a child covers and spans every used row.
                SetColumn(view, this.Select(GetColumn).DefaultIfEmpty(-1).Max() + 1);
                Add(view);
            }

            public void AddVertical(View view)
            {
                SetRow(view, this.Select(GetRow).DefaultIfEmpty(-1).Max() + 1);
                Add(view);
            }
        }

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);

        public new IGridList<View> Children => (IGridList<View>)base.Children;

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }

        [TypeConverter(typeof(RowDefinitionCollectionTypeConverter))]
        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty); set => SetValue(RowDefinitionsProperty, value); }

        [TypeConverter(typeof(ColumnDefinitionCollectionTypeConverter))]
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);
    }

    public abstract class DefinitionCollection<T> : ObservableCollection<T> where T : BindableObject
    {
    }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition> { }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);
        public RowDefinition() { }
        public RowDefinition(GridLength height) { Height = height; }
        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) { Width = width; }
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => ((ContentView)b).OnContentChanged());

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal virtual void OnContentChanged() => SetLogicalChildren(new Element[] { Content });

        protected override void LayoutChildren(double x, double y, double width, double height) => LayoutAll(x, y, width, height);
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);

        public Frame() { Padding = new Thickness(20); }

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y) { ScrollX = x; ScrollY = y; }
        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) => ((ScrollView)b).SetLogicalChildren(new Element[] { (View)n }));
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        public static readonly BindableProperty ScrollXProperty = BindableProperty.Create(nameof(ScrollX), typeof(double), typeof(ScrollView), 0d);
        public static readonly BindableProperty ScrollYProperty = BindableProperty.Create(nameof(ScrollY), typeof(double), typeof(ScrollView), 0d);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double ScrollX => (double)GetValue(ScrollXProperty);
        public double ScrollY => (double)GetValue(ScrollYProperty);

        public event EventHandler<ScrolledEventArgs> Scrolled;

        /// <summary>
        /// The position is set and Scrolled is raised at once, and animated is ignored, while
        /// Xamarin.Forms scrolls through the platform renderer and its task completes when that
        /// scroll ends.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            SetScrolledPosition(x, y);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The position argument is ignored and the element's own Y is used as the target, unlike
        /// Xamarin.Forms, which works out the offset from where the element sits within the content
        /// and from the requested ScrollToPosition.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated)
        {
            var ve = element as VisualElement;
            SetScrolledPosition(ScrollX, ve == null ? ScrollY : Math.Max(0, ve.Y));
            return Task.CompletedTask;
        }

        // Where the user (or the platform) has scrolled to; raises Scrolled like a real scroll does.
        public void SetScrolledPosition(double x, double y)
        {
            SetValueCore(ScrollXProperty, x, SetFlags.FromRenderer);
            SetValueCore(ScrollYProperty, y, SetFlags.FromRenderer);
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
        }

        protected override void LayoutChildren(double x, double y, double width, double height) => LayoutAll(x, y, width, height);
    }
}
