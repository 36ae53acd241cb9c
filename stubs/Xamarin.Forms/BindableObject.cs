// Stands in for Xamarin.Forms: BindableProperty, BindableObject (values, bindings, inherited BindingContext).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public static readonly object UnsetValue = new object();

        private BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isReadOnly, bool isAttached)
        {
            if (propertyName == null) throw new ArgumentNullException(nameof(propertyName));
            if (returnType == null) throw new ArgumentNullException(nameof(returnType));
            if (defaultBindingMode == BindingMode.Default) defaultBindingMode = BindingMode.OneWay;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                defaultValue = Activator.CreateInstance(returnType);
            else if (defaultValue != null && !returnType.IsInstanceOfType(defaultValue))
            {
                if (!ValueConverter.TryConvert(defaultValue, returnType, out var converted))
                    throw new ArgumentException($"Default value did not match return type. Property: {returnType} {declaringType?.Name}.{propertyName} Default value type: {defaultValue.GetType().Name}", nameof(defaultValue));
                defaultValue = converted;
            }
            PropertyName = propertyName; ReturnType = returnType; DeclaringType = declaringType; DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode; ValidateValue = validateValue; PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging; CoerceValue = coerceValue; DefaultValueCreator = defaultValueCreator;
            IsReadOnly = isReadOnly; IsAttached = isAttached;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsReadOnly { get; }
        internal bool IsAttached { get; }
        internal ValidateValueDelegate ValidateValue { get; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; }
        internal CoerceValueDelegate CoerceValue { get; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null) =>
            new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, false);

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null) =>
            new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, true);

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null) =>
            new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, false));

        public static BindablePropertyKey CreateAttachedReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null) =>
            new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, true));

        // Finds the static field "<name>Property" on the type or its bases (used by the XAML loader and styles).
        internal static BindableProperty Find(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (f != null && f.GetValue(null) is BindableProperty bp)
                    return bp;
            }
            return null;
        }

        public override string ToString() => $"{DeclaringType?.Name}.{PropertyName}";
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property) { BindableProperty = property; }
        public BindableProperty BindableProperty { get; }
    }

    internal enum SetFlags { Manual, FromStyle, FromBinding, FromDynamic, FromTrigger, FromRenderer }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        internal sealed class Slot
        {
            public object Value;
            public bool IsSet, HasDefault, Manual, FromStyle;
            public BindingExpression Binding;
            public string DynamicKey;
        }

        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.OnBindingContextPropertyChanged());

        private readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();
        private object _inheritedContext;
        private bool _useInherited;
        private object _parentContext;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => _useInherited ? _inheritedContext : GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        internal Slot GetSlot(BindableProperty property, bool create)
        {
            if (!_slots.TryGetValue(property, out var slot) && create)
                _slots[property] = slot = new Slot();
            return slot;
        }

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots => _slots.ToList();

        public object GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            var slot = GetSlot(property, false);
            if (slot != null && (slot.IsSet || slot.HasDefault))
                return slot.Value;
            if (property.DefaultValueCreator == null)
                return property.DefaultValue;
            slot = GetSlot(property, true);
            slot.Value = property.DefaultValueCreator(this);
            slot.HasDefault = true;
            return slot.Value;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (property.IsReadOnly) throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            SetValueCore(property, value, SetFlags.Manual);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value)
        {
            if (propertyKey == null) throw new ArgumentNullException(nameof(propertyKey));
            SetValueCore(propertyKey.BindableProperty, value, SetFlags.Manual);
        }

        internal void SetValueCore(BindableProperty property, object value, SetFlags flags)
        {
            if (!ValueConverter.TryConvert(value, property.ReturnType, out var converted))
                throw new ArgumentException($"Value of type {value?.GetType()} cannot be assigned to {property.ReturnType} ({property.PropertyName})", nameof(value));
            value = converted;
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            if (property.CoerceValue != null)
                value = property.CoerceValue(this, value);

            var slot = GetSlot(property, true);
            if (flags == SetFlags.FromStyle && slot.Manual)
                return;
            if (flags == SetFlags.Manual)
            {
                var mode = slot.Binding?.Mode;
                if (mode == BindingMode.OneWay || mode == BindingMode.OneTime)
                    RemoveBinding(property);
                slot.DynamicKey = null;
                slot.Manual = true;
                slot.FromStyle = false;
            }
            else if (flags == SetFlags.FromStyle)
                slot.FromStyle = true;

            var old = property == BindingContextProperty ? BindingContext : GetValue(property);
            if (property == BindingContextProperty)
            {
                _useInherited = false;
                _inheritedContext = null;
            }
            var same = property == BindingContextProperty ? ReferenceEquals(old, value) : Equals(old, value);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
            }
            slot.Value = value;
            slot.IsSet = true;
            if (same)
                return;
            if (slot.Binding != null && flags != SetFlags.FromBinding)
                slot.Binding.PushToSource();
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, value);
        }

        /// <summary>
        /// A null property gives a NullReferenceException at the read-only check in this stub,
        /// whereas Xamarin.Forms throws an ArgumentNullException.
        /// </summary>
        public void ClearValue(BindableProperty property)
        {
            if (property.IsReadOnly) throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            ClearValueCore(property);
        }

        /// <summary>
        /// A null key gives a NullReferenceException here, whereas Xamarin.Forms throws an
        /// ArgumentNullException for it.
        /// </summary>
        public void ClearValue(BindablePropertyKey propertyKey) => ClearValueCore(propertyKey.BindableProperty);

        private void ClearValueCore(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot == null || !slot.IsSet)
                return;
            var old = slot.Value;
            slot.IsSet = slot.Manual = slot.FromStyle = slot.HasDefault = false;
            slot.Value = null;
            var now = GetValue(property);
            if (Equals(old, now))
                return;
            property.PropertyChanging?.Invoke(this, old, now);
            OnPropertyChanging(property.PropertyName);
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, now);
        }

        public bool IsSet(BindableProperty property) => GetSlot(property, false)?.IsSet == true;

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null) throw new ArgumentNullException(nameof(targetProperty));
            if (binding == null) throw new ArgumentNullException(nameof(binding));
            SetBindingCore(targetProperty, binding, false);
        }

        public void SetBinding(BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null) =>
            SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));

        internal void SetBindingCore(BindableProperty targetProperty, BindingBase binding, bool fromStyle)
        {
            var slot = GetSlot(targetProperty, true);
            if (fromStyle && (slot.Manual || (slot.Binding != null && !slot.Binding.FromStyle)))
                return;
            RemoveBinding(targetProperty);
            slot.DynamicKey = null;
            // Only Binding instances work here: any other BindingBase, such as a MultiBinding,
            // fails this cast with an InvalidCastException, whereas Xamarin.Forms applies every
            // kind of binding.
            slot.Binding = new BindingExpression(this, targetProperty, (Binding)binding) { FromStyle = fromStyle };
            slot.Binding.Apply(targetProperty == BindingContextProperty ? _parentContext : BindingContext);
        }

        public void RemoveBinding(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot?.Binding == null)
                return;
            slot.Binding.Unapply();
            slot.Binding = null;
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            var slot = bindable.GetSlot(BindingContextProperty, false);
            if (slot != null && slot.Manual)
                return;
            if (slot?.Binding != null)
            {
                bindable._parentContext = value;
                slot.Binding.Apply(value);
                return;
            }
            if (bindable._useInherited && ReferenceEquals(bindable._inheritedContext, value))
                return;
            if (!bindable._useInherited && value == null && bindable.GetValue(BindingContextProperty) == null)
                return;
            bindable._useInherited = true;
            bindable._inheritedContext = value;
            bindable.ApplyBindings();
            bindable.OnPropertyChanged(nameof(BindingContext));
            bindable.OnBindingContextChanged();
        }

        private void OnBindingContextPropertyChanged()
        {
            _useInherited = false;
            _inheritedContext = null;
            ApplyBindings();
            OnBindingContextChanged();
        }

        protected void ApplyBindings()
        {
            var context = BindingContext;
            foreach (var pair in Slots)
                if (pair.Value.Binding != null && pair.Key != BindingContextProperty)
                    pair.Value.Binding.Apply(context);
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null) =>
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        public void UnapplyBindings()
        {
            foreach (var pair in Slots)
                pair.Value.Binding?.Unapply();
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}
