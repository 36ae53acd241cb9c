// Stands in for Xamarin.Forms: Element, VisualElement, View, name scopes, dynamic resources, effects, animations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

[assembly: InternalsVisibleTo("Xamarin.Forms.Platform.Android")]

namespace Xamarin.Forms
{
    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element) { Element = element; }
        public Element Element { get; }
    }

    public interface IElementController
    {
        IReadOnlyList<Element> LogicalChildren { get; }
        void SetValueFromRenderer(BindableProperty property, object value);
    }

    public interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }
        ResourceDictionary Resources { get; set; }
    }

    public abstract class Element : BindableObject, IElementController
    {
        public static readonly BindableProperty ClassIdProperty = BindableProperty.Create(nameof(ClassId), typeof(string), typeof(Element));

        private readonly List<Element> _logicalChildren = new List<Element>();
        private readonly List<Element> _ownedChildren = new List<Element>();
        private Element _parent;
        private ObservableCollection<Effect> _effects;

        public string ClassId { get => (string)GetValue(ClassIdProperty); set => SetValue(ClassIdProperty, value); }
        public string StyleId { get; set; }

        public event EventHandler<ElementEventArgs> ChildAdded;
        public event EventHandler<ElementEventArgs> ChildRemoved;

        // The children the element shows (content, layout children, realized cells, title view); the device walks these.
        public ReadOnlyCollection<Element> LogicalChildren => _logicalChildren.AsReadOnly();
        IReadOnlyList<Element> IElementController.LogicalChildren => LogicalChildren;

        public Element RealParent => _parent;

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value)
                    return;
                _parent = value;
                if (value != null)
                    SetInheritedBindingContext(this, value.BindingContext);
                else
                    SetInheritedBindingContext(this, null);
                RefreshResources(null);
                OnParentSet();
                OnPropertyChanged();
            }
        }

        public IList<Effect> Effects
        {
            get
            {
                if (_effects == null)
                {
                    _effects = new ObservableCollection<Effect>();
                    _effects.CollectionChanged += (s, e) =>
                    {
                        foreach (Effect effect in e.OldItems ?? new Effect[0])
                        {
                            effect.SendDetached();
                            effect.Element = null;
                        }
                        foreach (Effect effect in e.NewItems ?? new Effect[0])
                            effect.Element = this;
                    };
                }
                return _effects;
            }
        }

        protected virtual void OnParentSet() { }

        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            ChildAdded?.Invoke(this, new ElementEventArgs(child));
        }

        protected virtual void OnChildRemoved(Element child)
        {
            child.Parent = null;
            ChildRemoved?.Invoke(this, new ElementEventArgs(child));
        }

        public IEnumerable<Element> Descendants()
        {
            foreach (var child in _logicalChildren.ToList())
            {
                yield return child;
                foreach (var d in child.Descendants())
                    yield return d;
            }
        }

        // Makes the logical children exactly the given elements (in order), raising removed/added for the difference.
        internal void SetLogicalChildren(IEnumerable<Element> desired)
        {
            var list = desired.Where(e => e != null).Distinct().ToList();
            var wanted = new HashSet<Element>(list);
            var present = new HashSet<Element>(_logicalChildren);
            foreach (var old in _logicalChildren.Where(e => !wanted.Contains(e)).ToList())
            {
                _logicalChildren.Remove(old);
                OnChildRemoved(old);
            }
            _logicalChildren.Clear();
            _logicalChildren.AddRange(list);
            foreach (var child in list.Where(e => !present.Contains(e)))
                OnChildAdded(child);
        }

        // Elements parented to this one without being shown as its children (gesture recognizers, toolbar items, ...).
        internal void AddOwned(Element child)
        {
            if (child == null || _ownedChildren.Contains(child))
                return;
            _ownedChildren.Add(child);
            child.Parent = this;
        }

        internal void RemoveOwned(Element child)
        {
            if (child != null && _ownedChildren.Remove(child))
                child.Parent = null;
        }

        protected override void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var child in _logicalChildren.Concat(_ownedChildren).ToList())
                SetChildInheritedBindingContext(child, context);
            base.OnBindingContextChanged();
        }

        protected virtual void SetChildInheritedBindingContext(Element child, object context) => SetInheritedBindingContext(child, context);

        public void SetValueFromRenderer(BindableProperty property, object value) => SetValueCore(property, value, SetFlags.FromRenderer);

        public object FindByName(string name)
        {
            var scope = GetNameScope();
            if (scope == null)
                throw new InvalidOperationException("this element is not in a namescope");
            return scope.FindByName(name);
        }

        internal INameScope GetNameScope()
        {
            for (Element e = this; e != null; e = e.RealParent)
            {
                var scope = NameScope.GetNameScope(e);
                if (scope != null)
                    return scope;
            }
            return null;
        }

        // Dynamic resources: the key is looked up in this element's and its parents' resources, then the Application's.
        public void SetDynamicResource(BindableProperty property, string key)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException(nameof(key));
            RemoveBinding(property);
            var slot = GetSlot(property, true);
            slot.DynamicKey = key;
            slot.Manual = false;
            if (TryGetResource(key, out var value))
                SetValueCore(property, value, SetFlags.FromDynamic);
        }

        public void RemoveDynamicResource(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot != null)
                slot.DynamicKey = null;
        }

        public bool TryGetResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.RealParent)
                if (e is IResourcesProvider rp && rp.IsResourcesCreated && rp.Resources.TryGetValue(key, out value))
                    return true;
            value = null;
            var app = Application.Current;
            return app != null && !IsInTree(app) && app.Resources.TryGetValue(key, out value);
        }

        private bool IsInTree(Element ancestor)
        {
            for (Element e = this; e != null; e = e.RealParent)
                if (e == ancestor)
                    return true;
            return false;
        }

        // Re-resolves dynamic resources (all, or only the given keys) and implicit styles in this subtree.
        internal void RefreshResources(ICollection<string> keys)
        {
            foreach (var pair in Slots)
                if (pair.Value.DynamicKey != null && (keys == null || keys.Contains(pair.Value.DynamicKey)) && TryGetResource(pair.Value.DynamicKey, out var value))
                    SetValueCore(pair.Key, value, SetFlags.FromDynamic);
            OnResourcesRefreshed(keys);
            foreach (var child in _logicalChildren.Concat(_ownedChildren).ToList())
                child.RefreshResources(keys);
        }

        internal virtual void OnResourcesRefreshed(ICollection<string> keys) { }

        internal virtual void NotifyRemovedFromApp() { }
    }

    public abstract class NavigableElement : Element
    {
        private INavigation _navigation;
        public INavigation Navigation => _navigation ?? (_navigation = new ElementNavigation(this));
    }

    public interface IVisualElementController
    {
        void NativeSizeChanged();
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public static Rectangle Zero => new Rectangle();
    }

    public class VisualElement : NavigableElement, IResourcesProvider, IVisualElementController
    {
        /// <summary>
        /// Does nothing here; in Xamarin.Forms it invalidates the element's measurement so layout
        /// runs again.
        /// </summary>
        void IVisualElementController.NativeSizeChanged() { }

        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(VisualElement));
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement),
            propertyChanged: (b, o, n) => ((VisualElement)b).OnStyleChanged((Style)o, (Style)n));
        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty XProperty = BindableProperty.Create(nameof(X), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty YProperty = BindableProperty.Create(nameof(Y), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(double), typeof(VisualElement), -1d);

        private ResourceDictionary _resources;
        private ObservableCollection<Behavior> _behaviors;
        private ObservableCollection<TriggerBase> _triggers;
        private Style _implicitStyle;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty);
        public double X => (double)GetValue(XProperty);
        public double Y => (double)GetValue(YProperty);
        public double Width => (double)GetValue(WidthProperty);
        public double Height => (double)GetValue(HeightProperty);
        public Rectangle Bounds => new Rectangle(X, Y, Width, Height);

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;
        public event EventHandler SizeChanged;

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

        public IList<Behavior> Behaviors
        {
            get
            {
                if (_behaviors == null)
                {
                    _behaviors = new ObservableCollection<Behavior>();
                    _behaviors.CollectionChanged += (s, e) =>
                    {
                        foreach (Behavior b in e.OldItems ?? new Behavior[0])
                            ((IAttachedObject)b).DetachFrom(this);
                        foreach (Behavior b in e.NewItems ?? new Behavior[0])
                            ((IAttachedObject)b).AttachTo(this);
                    };
                }
                return _behaviors;
            }
        }

        public IList<TriggerBase> Triggers
        {
            get
            {
                if (_triggers == null)
                {
                    _triggers = new ObservableCollection<TriggerBase>();
                    _triggers.CollectionChanged += (s, e) =>
                    {
                        foreach (TriggerBase t in e.OldItems ?? new TriggerBase[0])
                            ((IAttachedObject)t).DetachFrom(this);
                        foreach (TriggerBase t in e.NewItems ?? new TriggerBase[0])
                            ((IAttachedObject)t).AttachTo(this);
                    };
                }
                return _triggers;
            }
        }

        /// <summary>
        /// Always succeeds without asking any platform and returns true; in Xamarin.Forms, focus is
        /// requested from the native control and the result reports whether it was taken.
        /// </summary>
        public bool Focus()
        {
            if (IsFocused)
                return true;
            SetValueCore(IsFocusedProperty, true, SetFlags.FromRenderer);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        /// <summary>
        /// Clears the focus flag directly, whereas Xamarin.Forms asks the platform to drop focus.
        /// </summary>
        public void Unfocus()
        {
            if (!IsFocused)
                return;
            SetValueCore(IsFocusedProperty, false, SetFlags.FromRenderer);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        // The platform gives a shown page its size; a container passes its width on to its children.
        public void Layout(Rectangle bounds)
        {
            var changed = bounds.Width != Width || bounds.Height != Height;
            SetValueCore(XProperty, bounds.X, SetFlags.FromRenderer);
            SetValueCore(YProperty, bounds.Y, SetFlags.FromRenderer);
            SetValueCore(WidthProperty, bounds.Width, SetFlags.FromRenderer);
            SetValueCore(HeightProperty, bounds.Height, SetFlags.FromRenderer);
            if (changed)
            {
                OnSizeAllocated(bounds.Width, bounds.Height);
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSizeAllocated(double width, double height) => ArrangeChildren();

        internal virtual IEnumerable<VisualElement> SizedChildren => LogicalChildren.OfType<VisualElement>();

        // Nothing is measured: a child gets its parent's area less padding and margin, or its width/height request.
        internal Rectangle ContentArea
        {
            get
            {
                var p = this is IPaddingElement pe ? pe.Padding : default;
                return new Rectangle(p.Left, p.Top, Math.Max(0, Width - p.HorizontalThickness), Math.Max(0, Height - p.VerticalThickness));
            }
        }

        internal virtual void ArrangeChildren()
        {
            if (Width < 0)
                return;
            foreach (var child in SizedChildren.ToList())
                child.LayoutInRegion(ContentArea);
        }

        internal void LayoutInRegion(Rectangle region)
        {
            var margin = this is View v ? v.Margin : default;
            var w = Math.Max(0, region.Width - margin.HorizontalThickness);
            var h = Math.Max(0, region.Height - margin.VerticalThickness);
            if (WidthRequest >= 0) w = Math.Min(w, WidthRequest);
            if (HeightRequest >= 0) h = HeightRequest;
            Layout(new Rectangle(region.X + margin.Left, region.Y + margin.Top, w, h));
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (Width >= 0)
                foreach (var sized in SizedChildren.Where(c => c == child || c.Parent == child).ToList())
                    sized.LayoutInRegion(ContentArea);
        }

        private void OnStyleChanged(Style oldStyle, Style newStyle)
        {
            (oldStyle ?? _implicitStyle)?.UnApply(this);
            (newStyle ?? _implicitStyle)?.Apply(this);
        }

        internal override void OnResourcesRefreshed(ICollection<string> keys)
        {
            Style found = null;
            for (var t = GetType(); t != null && t != typeof(BindableObject) && found == null; t = t.BaseType)
                if (TryGetResource(t.FullName, out var value) && value is Style s && (t == GetType() || s.ApplyToDerivedTypes))
                    found = s;
            if (found == _implicitStyle)
                return;
            var explicitStyle = Style;
            if (explicitStyle == null)
                _implicitStyle?.UnApply(this);
            _implicitStyle = found;
            if (explicitStyle == null)
                _implicitStyle?.Apply(this);
        }
    }

    public interface IPaddingElement
    {
        Thickness Padding { get; }
    }

    public class View : VisualElement, IGestureRecognizers
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        private readonly ObservableCollection<IGestureRecognizer> _gestureRecognizers = new ObservableCollection<IGestureRecognizer>();

        public View()
        {
            _gestureRecognizers.CollectionChanged += (s, e) =>
            {
                foreach (var g in (e.OldItems ?? new object[0]).OfType<Element>())
                    RemoveOwned(g);
                foreach (var g in (e.NewItems ?? new object[0]).OfType<Element>())
                    AddOwned(g);
            };
        }

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers;
    }

    public class GestureElement : Element
    {
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new ObservableCollection<IGestureRecognizer>();
    }

    public interface IGestureRecognizers
    {
        IList<IGestureRecognizer> GestureRecognizers { get; }
    }

    // Animations complete at once: the final values are set and the returned task is done.
    public static class ViewExtensions
    {
        /// <summary>
        /// Length and easing are ignored and the result is always true, which in Xamarin.Forms
        /// means the animation was cancelled; there, an animation that completes yields false.
        /// </summary>
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Task.FromResult(true);
        }

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            view.TranslationX = x;
            view.TranslationY = y;
            return Task.FromResult(true);
        }

    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) => (T)element.FindByName(name);
    }

    // Effects are only bound to their element here; a platform attaches them (SendAttached) when it has one.
    public abstract class Effect
    {
        public Element Element { get; internal set; }
        public bool IsAttached { get; private set; }
        public string ResolveId { get; internal set; }

        protected virtual void OnAttached() { }
        protected virtual void OnDetached() { }

        internal virtual void SendAttached()
        {
            if (IsAttached)
                return;
            OnAttached();
            IsAttached = true;
        }

        internal virtual void SendDetached()
        {
            if (!IsAttached)
                return;
            OnDetached();
            IsAttached = false;
        }

        // Creates the effect registered under "ResolutionGroupName.ExportEffectName", or an effect that does nothing.
        public static Effect Resolve(string name)
        {
            Effect result = null;
            if (name != null && Registrar.Effects.TryGetValue(name, out var type))
                result = (Effect)Activator.CreateInstance(type);
            result = result ?? new NullEffect();
            result.ResolveId = name;
            return result;
        }

        private sealed class NullEffect : Effect { }
    }

    public class RoutingEffect : Effect
    {
        protected RoutingEffect(string effectId) { Inner = Resolve(effectId); }
        internal Effect Inner { get; }

        internal override void SendAttached()
        {
            Inner.Element = Element;
            Inner.SendAttached();
            base.SendAttached();
        }

        internal override void SendDetached()
        {
            Inner.SendDetached();
            base.SendDetached();
        }
    }
}
