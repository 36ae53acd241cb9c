// Stands in for Xamarin.Forms: Binding and the expression that follows INotifyPropertyChanged along its path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        internal virtual object GetSourceValue(object value, Type targetPropertyType)
        {
            if (value == null && TargetNullValue != null)
                return TargetNullValue;
            // StringFormat is applied here whatever the target property's type is, unlike
            // Xamarin.Forms, which formats only when the target property is a string.
            return StringFormat != null ? string.Format(StringFormat, value) : value;
        }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null, object source = null)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("path can not be an empty string", nameof(path));
            Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source;
        }

        public string Path { get; set; } = SelfPath;
        public object Source { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string UpdateSourceEventName { get; set; }

        internal override object GetSourceValue(object value, Type targetPropertyType)
        {
            if (Converter != null)
                value = Converter.Convert(value, targetPropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            return base.GetSourceValue(value, targetPropertyType);
        }

        internal object GetTargetValue(object value, Type sourceType) =>
            Converter != null ? Converter.ConvertBack(value, sourceType, ConverterParameter, CultureInfo.CurrentUICulture) : value;
    }

    // Applies one Binding to one target property; re-evaluates when any object along the path raises PropertyChanged.
    internal sealed class BindingExpression
    {
        private sealed class Part
        {
            public string Name;
            public string Index;
        }

        private readonly BindableObject _target;
        private readonly BindableProperty _property;
        private readonly Binding _binding;
        private readonly List<Part> _parts;
        private readonly List<(INotifyPropertyChanged Source, PropertyChangedEventHandler Handler)> _subscriptions = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private object _context;
        private object _leafOwner;
        private bool _applied, _pushing, _detached, _stale;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            _target = target; _property = property; _binding = binding;
            _parts = Parse(binding.Path);
        }

        public bool FromStyle { get; set; }
        public BindingMode Mode => _binding.Mode == BindingMode.Default ? _property.DefaultBindingMode : _binding.Mode;

        private static List<Part> Parse(string path)
        {
            var parts = new List<Part>();
            path = path?.Trim() ?? "";
            if (path == "" || path == ".")
                return parts;
            foreach (var raw in path.Split('.'))
            {
                var s = raw.Trim();
                var bracket = s.IndexOf('[');
                if (bracket < 0)
                {
                    parts.Add(new Part { Name = s });
                    continue;
                }
                if (bracket > 0)
                    parts.Add(new Part { Name = s.Substring(0, bracket) });
                foreach (var index in s.Substring(bracket).Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
                    parts.Add(new Part { Index = index.Trim() });
            }
            return parts;
        }

        public void Apply(object context)
        {
            if (_detached)
                return;
            _context = context;
            var mode = Mode;
            if (mode == BindingMode.OneTime && _applied && _binding.Source != null)
                return;
            Evaluate(mode == BindingMode.OneWay || mode == BindingMode.TwoWay, mode != BindingMode.OneWayToSource);
            _applied = true;
            if (mode == BindingMode.OneWayToSource)
                PushToSource();
        }

        public void Unapply()
        {
            _detached = true;
            Unsubscribe();
        }

        private object Source => _binding.Source ?? _context;

        private void Unsubscribe()
        {
            foreach (var (source, handler) in _subscriptions)
                source.PropertyChanged -= handler;
            _subscriptions.Clear();
        }

        private void Evaluate(bool subscribe, bool toTarget)
        {
            Unsubscribe();
            object current = Source;
            _leafOwner = null;
            var resolved = true;
            for (var i = 0; i < _parts.Count && resolved; i++)
            {
                if (current == null)
                {
                    resolved = false;
                    break;
                }
                if (subscribe && current is INotifyPropertyChanged npc)
                    Subscribe(npc, _parts[i]);
                if (i == _parts.Count - 1)
                    _leafOwner = current;
                resolved = TryGet(current, _parts[i], out current);
            }
            if (!toTarget)
                return;

            object value;
            if (resolved)
            {
                value = _binding.GetSourceValue(current, _property.ReturnType);
            }
            else
                value = _binding.FallbackValue ?? _property.DefaultValue;
            if (!ValueConverter.TryConvert(value, _property.ReturnType, out value))
                return;
            _target.SetValueCore(_property, value, SetFlags.FromBinding);
        }

        private void Subscribe(INotifyPropertyChanged npc, Part part)
        {
            PropertyChangedEventHandler handler = (s, e) =>
            {
                var name = e.PropertyName;
                if (string.IsNullOrEmpty(name) || name == part.Name || (part.Index != null && (name == "Item[]" || name == "Item" || name == "Count"))
                    || (name == nameof(BindableObject.BindingContext) && s is BindableObject))
                    Device.RunOnMainThread(Reevaluate);
            };
            npc.PropertyChanged += handler;
            _subscriptions.Add((npc, handler));
        }

        private void Reevaluate()
        {
            if (_detached || (_stale = _pushing))
                return;
            var mode = Mode;
            Evaluate(mode == BindingMode.OneWay || mode == BindingMode.TwoWay, mode == BindingMode.OneWay || mode == BindingMode.TwoWay);
        }

        public void PushToSource()
        {
            var mode = Mode;
            if (_detached || _pushing || (mode != BindingMode.TwoWay && mode != BindingMode.OneWayToSource) || _parts.Count == 0)
                return;
            if (_leafOwner == null)
                Evaluate(mode == BindingMode.TwoWay, false);
            if (_leafOwner == null)
                return;
            var part = _parts[_parts.Count - 1];
            _pushing = true;
            try
            {
                if (part.Name != null)
                {
                    var prop = FindProperty(_leafOwner.GetType(), part.Name);
                    if (prop == null || !prop.CanWrite)
                        return;
                    var value = _binding.GetTargetValue(_target.GetValue(_property), prop.PropertyType);
                    if (ValueConverter.TryConvert(value, prop.PropertyType, out value))
                        prop.SetValue(_leafOwner, value);
                }
                else if (_leafOwner is IList list && int.TryParse(part.Index, out var i))
                    list[i] = _binding.GetTargetValue(_target.GetValue(_property), typeof(object));
            }
            finally
            {
                _pushing = false;
            }
            // the source changed the value again while taking it (e.g. a selection reset in its setter): the target follows
            if (_stale)
                Reevaluate();
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
                if (p != null)
                    return p;
            }
            return type.IsInterface ? type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null) : null;
        }

        private static bool TryGet(object obj, Part part, out object value)
        {
            value = null;
            if (part.Name != null)
            {
                var prop = FindProperty(obj.GetType(), part.Name);
                if (prop == null || !prop.CanRead)
                    return false;
                value = prop.GetValue(obj);
                return true;
            }
            if (obj is IList list && int.TryParse(part.Index, out var i))
            {
                if (i < 0 || i >= list.Count) return false;
                value = list[i];
                return true;
            }
            if (obj is IDictionary dict)
            {
                value = dict.Contains(part.Index) ? dict[part.Index] : null;
                return true;
            }
            foreach (var indexer in obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 1))
            {
                var keyType = indexer.GetIndexParameters()[0].ParameterType;
                if (!ValueConverter.TryConvert(part.Index, keyType, out var key))
                    continue;
                try
                {
                    value = indexer.GetValue(obj, new[] { key });
                    return true;
                }
                catch (TargetInvocationException)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
