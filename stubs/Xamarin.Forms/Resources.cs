// Stands in for Xamarin.Forms: ResourceDictionary, Style/Setter, DataTrigger, Behavior, name scopes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class ResourceDictionary : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        private readonly ObservableCollection<ResourceDictionary> _merged = new ObservableCollection<ResourceDictionary>();

        public ResourceDictionary()
        {
            _merged.CollectionChanged += (s, e) =>
            {
                foreach (ResourceDictionary d in e.OldItems ?? new ResourceDictionary[0])
                    d.ValuesChanged -= OnMergedChanged;
                foreach (ResourceDictionary d in e.NewItems ?? new ResourceDictionary[0])
                    d.ValuesChanged += OnMergedChanged;
                ValuesChanged?.Invoke(null);
            };
        }

        // Raised with the changed keys (null: any key) so that elements re-resolve their dynamic resources.
        internal event Action<ICollection<string>> ValuesChanged;

        private void OnMergedChanged(ICollection<string> keys) => ValuesChanged?.Invoke(keys);

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        /// <summary>
        /// Source is a plain property in this stub, so setting it loads no dictionary. In
        /// Xamarin.Forms, a Source given in XAML brings in the dictionary it names.
        /// </summary>
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri Source { get; set; }

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out var value))
                    return value;
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            set
            {
                _inner[index] = value;
                ValuesChanged?.Invoke(new[] { index });
            }
        }

        public void Add(string key, object value)
        {
            if (_inner.ContainsKey(key))
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            _inner.Add(key, value);
            ValuesChanged?.Invoke(new[] { key });
        }

        /// <summary>
        /// A style with a Class is stored here under the prefixed class key as the Style itself, so
        /// a second style with the same Class throws on the duplicate key. Xamarin.Forms instead
        /// keeps a list of styles under that key and adds each such style to it.
        /// </summary>
        public void Add(Style style)
        {
            if (string.IsNullOrEmpty(style.Class))
                Add(style.TargetType.FullName, style);
            else
                Add(Style.StyleClassPrefix + style.Class, style);
        }

        public void Add(ResourceDictionary mergedResourceDictionary) => _merged.Add(mergedResourceDictionary);

        public bool TryGetValue(string key, out object value)
        {
            if (key != null && _inner.TryGetValue(key, out value))
                return true;
            foreach (var d in _merged.Reverse())
                if (d.TryGetValue(key, out value))
                    return true;
            value = null;
            return false;
        }

        public bool ContainsKey(string key) => TryGetValue(key, out _);

        public bool Remove(string key)
        {
            var removed = _inner.Remove(key);
            if (removed)
                ValuesChanged?.Invoke(new[] { key });
            return removed;
        }

        public void Clear()
        {
            _inner.Clear();
            ValuesChanged?.Invoke(null);
        }

        public int Count => _inner.Count;
        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly => false;
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        internal const string StyleClassPrefix = "Xamarin.Forms.StyleClass.";

        public Style([Parameter("TargetType")] Type targetType)
        {
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
        }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();
        public IList<Behavior> Behaviors { get; } = new List<Behavior>();
        public Style BasedOn { get; set; }
        public string BaseResourceKey { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public bool CanCascade { get; set; }
        public string Class { get; set; }

        /// <summary>
        /// BaseResourceKey is looked up only once, when the style is applied, and UnApply does not
        /// undo that base style. Xamarin.Forms follows the key as a dynamic resource, so it
        /// re-styles the element when that resource changes.
        /// </summary>
        internal void Apply(BindableObject target)
        {
            if (BasedOn == null && BaseResourceKey != null && target is Element e && e.TryGetResource(BaseResourceKey, out var b))
                (b as Style)?.Apply(target);
            BasedOn?.Apply(target);
            foreach (var setter in Setters)
                setter.Apply(target, true);
            if (target is VisualElement ve)
            {
                foreach (var t in Triggers)
                    ve.Triggers.Add(t);
                foreach (var behavior in Behaviors)
                    ve.Behaviors.Add(behavior);
            }
        }

        internal void UnApply(BindableObject target)
        {
            foreach (var setter in Setters)
                setter.UnApply(target);
            if (target is VisualElement ve)
            {
                foreach (var t in Triggers)
                    ve.Triggers.Remove(t);
                foreach (var behavior in Behaviors)
                    ve.Behaviors.Remove(behavior);
            }
            BasedOn?.UnApply(target);
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// TargetName is never read in this stub, so a setter always acts on the object it is
        /// applied to. Xamarin.Forms looks the named element up in the target's name scope and sets
        /// the property there.
        /// </summary>
        public string TargetName { get; set; }

        internal void Apply(BindableObject target, bool fromStyle)
        {
            if (Property == null)
                return;
            if (Value is BindingBase binding)
                target.SetBindingCore(Property, binding, fromStyle);
            else if (Value is DynamicResource dynamic && target is Element element)
            {
                var slot = target.GetSlot(Property, true);
                if (!(fromStyle && slot.Manual))
                    element.SetDynamicResource(Property, dynamic.Key);
            }
            else
                target.SetValueCore(Property, Value, fromStyle ? SetFlags.FromStyle : SetFlags.FromTrigger);
        }

        internal void UnApply(BindableObject target)
        {
            var slot = target.GetSlot(Property, false);
            if (slot == null || slot.Manual)
                return;
            if (slot.Binding?.FromStyle == true)
                target.RemoveBinding(Property);
            if (slot.FromStyle || Value is DynamicResource)
            {
                slot.DynamicKey = null;
                slot.Manual = true;
                target.ClearValue(Property);
            }
        }
    }

    public interface IAttachedObject
    {
        void AttachTo(BindableObject bindable);
        void DetachFrom(BindableObject bindable);
    }

    public abstract class TriggerBase : BindableObject, IAttachedObject
    {
        internal TriggerBase(Type targetType) { TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType)); }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public bool IsSealed { get; private set; }

        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            // Sealing only sets a flag in this stub, and Setters stays an ordinary list that can
            // still be changed. Xamarin.Forms seals the trigger's setters, so changing them after
            // the trigger is attached throws.
            IsSealed = true;
            OnAttachedTo(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);

        internal abstract void OnAttachedTo(BindableObject bindable);
        internal abstract void OnDetachingFrom(BindableObject bindable);
    }

    // A DataTrigger binds its condition on the target element (so it follows the element's BindingContext) and
    // applies its setters while the bound value equals Value, restoring the earlier values afterwards.
    [ContentProperty(nameof(Setters))]
    public sealed class DataTrigger : TriggerBase
    {
        private readonly BindableProperty _condition;
        private readonly Dictionary<BindableObject, Dictionary<BindableProperty, object>> _saved = new Dictionary<BindableObject, Dictionary<BindableProperty, object>>();

        public DataTrigger([Parameter("TargetType")] Type targetType) : base(targetType)
        {
            _condition = BindableProperty.CreateAttached("DataTriggerCondition", typeof(object), typeof(DataTrigger), null,
                propertyChanged: (b, o, n) => Evaluate(b));
        }

        public BindingBase Binding { get; set; }
        public object Value { get; set; }

        internal override void OnAttachedTo(BindableObject bindable)
        {
            if (Binding != null)
                bindable.SetBinding(_condition, Binding);
            Evaluate(bindable);
        }

        internal override void OnDetachingFrom(BindableObject bindable)
        {
            bindable.RemoveBinding(_condition);
            Restore(bindable);
        }

        private bool Matches(object value)
        {
            if (Equals(value, Value))
                return true;
            if (value == null || Value == null)
                return false;
            return ValueConverter.TryConvert(Value, value.GetType(), out var converted) && Equals(converted, value);
        }

        private void Evaluate(BindableObject bindable)
        {
            var active = _saved.ContainsKey(bindable);
            var match = Matches(bindable.GetValue(_condition));
            if (match && !active)
            {
                var saved = _saved[bindable] = new Dictionary<BindableProperty, object>();
                foreach (var setter in Setters.Where(s => s.Property != null))
                {
                    if (!saved.ContainsKey(setter.Property))
                        saved[setter.Property] = bindable.GetValue(setter.Property);
                    setter.Apply(bindable, false);
                }
            }
            else if (!match && active)
                Restore(bindable);
        }

        private void Restore(BindableObject bindable)
        {
            if (!_saved.TryGetValue(bindable, out var saved))
                return;
            _saved.Remove(bindable);
            foreach (var pair in saved)
                bindable.SetValueCore(pair.Key, pair.Value, SetFlags.FromTrigger);
        }
    }

    public abstract class Behavior : BindableObject, IAttachedObject
    {
        protected Behavior() : this(typeof(BindableObject)) { }
        internal Behavior(Type associatedType) { AssociatedType = associatedType; }

        protected Type AssociatedType { get; }

        protected virtual void OnAttachedTo(BindableObject bindable) { }
        protected virtual void OnDetachingFrom(BindableObject bindable) { }

        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            if (bindable == null) throw new ArgumentNullException(nameof(bindable));
            if (!AssociatedType.IsInstanceOfType(bindable)) throw new InvalidOperationException("bindable not an instance of AssociatedType");
            OnAttachedTo(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable) { }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable) { }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
        void UnregisterName(string name);
    }

    public class NameScope : INameScope
    {
        public static readonly BindableProperty NameScopeProperty = BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope), null);

        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();

        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);

        public static void SetNameScope(BindableObject bindable, INameScope value)
        {
            if (bindable.GetValue(NameScopeProperty) == null)
                bindable.SetValue(NameScopeProperty, value);
        }

        public object FindByName(string name) => _names.TryGetValue(name, out var element) ? element : null;

        public void RegisterName(string name, object scopedElement)
        {
            if (_names.ContainsKey(name))
                throw new ArgumentException($"An element with the key '{name}' already exists in NameScope", nameof(name));
            _names[name] = scopedElement;
        }

        public void UnregisterName(string name) => _names.Remove(name);
    }

    public class DynamicResource
    {
        public DynamicResource(string key) { Key = key; }
        public string Key { get; }
    }

    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }

    public static class NumericExtensions
    {
        public static double Clamp(this double self, double min, double max) => Math.Min(max, Math.Max(self, min));
        public static int Clamp(this int self, int min, int max) => Math.Min(max, Math.Max(self, min));
    }
}
