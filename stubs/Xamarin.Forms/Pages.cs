// Stands in for Xamarin.Forms: pages, navigation (stack and modal), Application and its life cycle.
// Shown pages get Appearing/Disappearing as the platform would send them: a container passes them to its visible pages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.PlatformConfiguration;

namespace Xamarin.Forms
{
    /// <summary>
    /// Navigation here is only bookkeeping. ElementNavigation sends stack calls to the nearest
    /// NavigationPage above the element and modal calls to Application.Current. The containers keep
    /// their pages in lists mirrored as logical children. HasAppeared makes a repeated
    /// SendAppearing or SendDisappearing do nothing, so a page is told once per change. Until
    /// Application.SendShown runs, MainPage and modal changes send no Appearing or Disappearing.
    /// </summary>
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        void InsertPageBefore(Page page, Page before);
        void RemovePage(Page page);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
    }

    // An element's navigation: stack operations go to the nearest NavigationPage above it, modal ones to the Application.
    internal sealed class ElementNavigation : INavigation
    {
        private readonly Element _owner;
        public ElementNavigation(Element owner) { _owner = owner; }

        private NavigationPage Host
        {
            get
            {
                for (var e = _owner; e != null; e = e.RealParent)
                    if (e is NavigationPage np)
                        return np;
                return null;
            }
        }

        private NavigationPage RequireHost => Host ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        private static Application App => Application.Current ?? throw new InvalidOperationException("There is no Application to show modal pages.");

        public IReadOnlyList<Page> NavigationStack => Host?.Stack ?? (IReadOnlyList<Page>)new Page[0];
        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalStack ?? (IReadOnlyList<Page>)new Page[0];
        public void InsertPageBefore(Page page, Page before) => RequireHost.InsertPageBefore(page, before);
        public void RemovePage(Page page) => RequireHost.RemovePage(page);
        public Task PushAsync(Page page) => RequireHost.PushAsync(page, true);
        public Task PushAsync(Page page, bool animated) => RequireHost.PushAsync(page, animated);
        public Task<Page> PopAsync() => RequireHost.PopAsync(true);
        public Task<Page> PopAsync(bool animated) => RequireHost.PopAsync(animated);
        public Task PopToRootAsync() => RequireHost.PopToRootAsync(true);
        public Task PopToRootAsync(bool animated) => RequireHost.PopToRootAsync(animated);
        public Task PushModalAsync(Page page) => App.PushModal(page);
        /// <summary>
        /// The animated flag is dropped, and the returned task is already complete, as with every
        /// push and pop in this stub. In Xamarin.Forms these calls go through the platform and
        /// their tasks can finish later, once the change is shown.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);
        public Task<Page> PopModalAsync() => App.PopModal();
        public Task<Page> PopModalAsync(bool animated) => App.PopModal();
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) { Page = page ?? throw new ArgumentNullException(nameof(page)); }
        public Page Page { get; }
    }

    public class Page : VisualElement, IPaddingElement, IElementConfiguration<Page>
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page));
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness),
            propertyChanged: (b, o, n) => ((Page)b).ArrangeChildren());

        private readonly ObservableCollection<ToolbarItem> _toolbarItems = new ObservableCollection<ToolbarItem>();

        public Page()
        {
            _toolbarItems.CollectionChanged += (s, e) =>
            {
                foreach (ToolbarItem item in e.OldItems ?? new ToolbarItem[0])
                    RemoveOwned(item);
                foreach (ToolbarItem item in e.NewItems ?? new ToolbarItem[0])
                    AddOwned(item);
            };
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public IList<ToolbarItem> ToolbarItems => _toolbarItems;

        // True between SendAppearing and SendDisappearing: the page is shown.
        public bool HasAppeared { get; private set; }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }

        // Sent by whoever shows the page (the platform, or the container page that shows it).
        public void SendAppearing()
        {
            if (HasAppeared)
                return;
            HasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            foreach (var page in VisiblePages.ToList())
                page.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!HasAppeared)
                return;
            HasAppeared = false;
            foreach (var page in VisiblePages.ToList())
                page.SendDisappearing();
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        // The child pages shown together with this page (a container's current page(s)).
        internal virtual IEnumerable<Page> VisiblePages => Enumerable.Empty<Page>();

        protected virtual bool OnBackButtonPressed()
        {
            if (RealParent is Application app && app.MainPage != this && app.ModalStack.Contains(this))
            {
                _ = app.PopModal();
                return true;
            }
            return false;
        }

        // The system back button (the platform sends it to the top page): true when the page handled it.
        public bool SendBackButtonPressed() => OnBackButtonPressed();

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        internal override void ArrangeChildren()
        {
            if (Width < 0)
                return;
            var p = Padding;
            LayoutChildren(p.Left, p.Top, Math.Max(0, Width - p.HorizontalThickness), Math.Max(0, Height - p.VerticalThickness));
        }

        protected virtual void LayoutChildren(double x, double y, double width, double height)
        {
            foreach (var child in SizedChildren.ToList())
                child.LayoutInRegion(new Rectangle(x, y, width, height));
        }

        internal override IEnumerable<VisualElement> SizedChildren => base.SizedChildren.Where(c => c != NavigationPage.GetTitleView(this));

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform => PlatformConfigurations<Page>.For<T>(this);
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => ((ContentPage)b).SetLogicalChildren(new[] { (Element)n }.Concat(((ContentPage)b).LogicalChildren.Where(c => c != o))));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(Page), true);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null,
            propertyChanged: (b, o, n) => (b as Page)?.SetLogicalChildren(((Page)b).LogicalChildren.Where(c => c != o).Concat(new[] { (Element)n })));
        public static readonly BindableProperty CurrentPageProperty = BindableProperty.Create(nameof(CurrentPage), typeof(Page), typeof(NavigationPage));
        public static readonly BindableProperty RootPageProperty = BindableProperty.Create(nameof(RootPage), typeof(Page), typeof(NavigationPage));

        private readonly List<Page> _stack = new List<Page>();

        public NavigationPage() { }
        public NavigationPage(Page root) { PushPage(root); }

        public Page CurrentPage => (Page)GetValue(CurrentPageProperty);
        public Page RootPage => (Page)GetValue(RootPageProperty);
        public int StackDepth => _stack.Count;
        internal IReadOnlyList<Page> Stack => _stack.ToList();

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;

        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);

        internal override IEnumerable<Page> VisiblePages => CurrentPage == null ? Enumerable.Empty<Page>() : new[] { CurrentPage };

        private void Sync()
        {
            SetLogicalChildren(_stack);
            SetValueCore(CurrentPageProperty, _stack.LastOrDefault(), SetFlags.FromRenderer);
            SetValueCore(RootPageProperty, _stack.FirstOrDefault(), SetFlags.FromRenderer);
        }

        private void PushPage(Page page)
        {
            _stack.Add(page);
            Sync();
        }

        public async Task PushAsync(Page page, bool animated)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (_stack.Contains(page))
                return;
            var previous = CurrentPage;
            if (HasAppeared)
                previous?.SendDisappearing();
            PushPage(page);
            if (HasAppeared)
                page.SendAppearing();
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            await Task.CompletedTask;
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (_stack.Count <= 1)
                return Task.FromResult<Page>(null);
            var page = _stack[_stack.Count - 1];
            if (HasAppeared)
                page.SendDisappearing();
            _stack.RemoveAt(_stack.Count - 1);
            Sync();
            if (HasAppeared)
                CurrentPage?.SendAppearing();
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1)
                return Task.CompletedTask;
            if (HasAppeared)
                CurrentPage?.SendDisappearing();
            _stack.RemoveRange(1, _stack.Count - 1);
            Sync();
            if (HasAppeared)
                CurrentPage?.SendAppearing();
            return Task.CompletedTask;
        }

        public void InsertPageBefore(Page page, Page before)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            var index = _stack.IndexOf(before);
            if (index < 0) throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            if (_stack.Contains(page)) throw new ArgumentException("Cannot insert page which is already in the navigation stack");
            _stack.Insert(index, page);
            Sync();
        }

        public void RemovePage(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (page == CurrentPage && page == RootPage) throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            if (page == CurrentPage)
            {
                _ = PopAsync(false);
                return;
            }
            if (!_stack.Contains(page)) throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            _stack.Remove(page);
            Sync();
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
                return true;
            if (StackDepth > 1)
            {
                _ = PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MultiPage<T>), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((MultiPage<T>)b).OnSelectedItemChanged(n));

        private readonly ObservableCollection<T> _children = new ObservableCollection<T>();
        private T _current;

        protected MultiPage()
        {
            _children.CollectionChanged += OnChildrenChanged;
        }

        public IList<T> Children => _children;
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (_current == value)
                    return;
                var previous = _current;
                OnPropertyChanging();
                if (HasAppeared)
                    previous?.SendDisappearing();
                _current = value;
                OnPropertyChanged();
                SetValueFromRenderer(SelectedItemProperty, value);
                OnCurrentPageChanged();
                if (HasAppeared)
                    value?.SendAppearing();
            }
        }

        public event EventHandler CurrentPageChanged;
        public event NotifyCollectionChangedEventHandler PagesChanged;

        protected virtual void OnCurrentPageChanged() => CurrentPageChanged?.Invoke(this, EventArgs.Empty);

        internal override IEnumerable<Page> VisiblePages => _current == null ? Enumerable.Empty<Page>() : new Page[] { _current };

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetLogicalChildren(_children.Concat<Element>(new[] { NavigationPage.GetTitleView(this) }));
            if (_current == null || !_children.Contains(_current))
                CurrentPage = _children.FirstOrDefault();
            PagesChanged?.Invoke(this, e);
        }

        private void OnSelectedItemChanged(object item)
        {
            if (item is T page && _children.Contains(page))
                CurrentPage = page;
        }

        protected override bool OnBackButtonPressed() => (CurrentPage != null && CurrentPage.SendBackButtonPressed()) || base.OnBackButtonPressed();
    }

    public class TabbedPage : MultiPage<Page>
    {
    }

    public class BackButtonPressedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class FlyoutPage : Page
    {
        public static readonly BindableProperty IsPresentedProperty = BindableProperty.Create(nameof(IsPresented), typeof(bool), typeof(FlyoutPage), false, BindingMode.TwoWay);

        private Page _flyout, _detail;

        public Page Flyout
        {
            get => _flyout;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                if (string.IsNullOrEmpty(value.Title)) throw new InvalidOperationException("Title property must be set on Flyout page");
                Swap(ref _flyout, value);
            }
        }

        public Page Detail
        {
            get => _detail;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                Swap(ref _detail, value);
            }
        }

        private void Swap(ref Page field, Page value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (field == value)
                return;
            var old = field;
            OnPropertyChanging(name);
            if (HasAppeared)
                old?.SendDisappearing();
            field = value;
            SetLogicalChildren(new[] { _flyout, _detail });
            OnPropertyChanged(name);
            if (HasAppeared)
                value.SendAppearing();
        }

        public bool IsPresented { get => (bool)GetValue(IsPresentedProperty); set => SetValue(IsPresentedProperty, value); }

        public event EventHandler<BackButtonPressedEventArgs> BackButtonPressed;

        internal override IEnumerable<Page> VisiblePages => new[] { _flyout, _detail }.Where(p => p != null);

        public virtual bool ShouldShowToolbarButton() => true;

        protected override bool OnBackButtonPressed()
        {
            if (IsPresented && _flyout != null && _flyout.SendBackButtonPressed())
                return true;
            var args = new BackButtonPressedEventArgs();
            BackButtonPressed?.Invoke(this, args);
            if (args.Handled)
                return true;
            if (_detail != null && _detail.SendBackButtonPressed())
                return true;
            return base.OnBackButtonPressed();
        }
    }

    public class Application : Element, IResourcesProvider
    {
        private static Application _current;
        private readonly List<Page> _modalStack = new List<Page>();
        private ResourceDictionary _resources;
        private Page _mainPage;
        private bool _shown;

        public Application()
        {
            Current = this;
        }

        public static Application Current
        {
            get => _current;
            set => _current = value;
        }

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                if (_mainPage == value)
                    return;
                OnPropertyChanging();
                var old = _mainPage;
                if (_shown && _modalStack.Count == 0)
                    old?.SendDisappearing();
                _mainPage = value;
                Sync();
                OnPropertyChanged();
                if (_shown && _modalStack.Count == 0)
                    value.SendAppearing();
            }
        }

        public IReadOnlyList<Page> ModalStack => _modalStack.ToList();
        public bool IsResourcesCreated => _resources != null;

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                    Resources = new ResourceDictionary();
                return _resources;
            }
            set
            {
                if (_resources == value)
                    return;
                if (_resources != null)
                    _resources.ValuesChanged -= OnResourcesChanged;
                _resources = value;
                if (_resources != null)
                    _resources.ValuesChanged += OnResourcesChanged;
                RefreshResources(null);
            }
        }

        private void OnResourcesChanged(ICollection<string> keys) => RefreshResources(keys);



        private void Sync() => SetLogicalChildren(new[] { _mainPage }.Concat(_modalStack));

        private Page TopPage => _modalStack.LastOrDefault() ?? _mainPage;

        internal Task PushModal(Page modal)
        {
            if (modal == null) throw new ArgumentNullException(nameof(modal));
            if (_shown)
                TopPage?.SendDisappearing();
            _modalStack.Add(modal);
            Sync();
            if (_shown)
                modal.SendAppearing();
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            var modal = _modalStack.LastOrDefault();
            if (modal == null)
                return Task.FromResult<Page>(null);
            if (_shown)
                modal.SendDisappearing();
            _modalStack.RemoveAt(_modalStack.Count - 1);
            Sync();
            if (_shown)
                TopPage?.SendAppearing();
            return Task.FromResult(modal);
        }

        // The platform shows the application (Android's LoadApplication): the top page appears, and from now on
        // MainPage and modal changes send Appearing/Disappearing as the platform would.
        public void SendShown()
        {
            if (_shown)
                return;
            _shown = true;
            TopPage?.SendAppearing();
        }

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        public void SendStart() => OnStart();
        public void SendSleep() => OnSleep();
        public void SendResume() => OnResume();

    }
}
