// Stands in for Xamarin.Forms: type converters for XAML literals and the value conversion that bindings and SetValue use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TypeConverterAttribute : Attribute
    {
        public TypeConverterAttribute(Type type) { ConverterTypeName = type.AssemblyQualifiedName; ConverterType = type; }
        public TypeConverterAttribute(string typeName) { ConverterTypeName = typeName; }
        public string ConverterTypeName { get; }
        internal Type ConverterType { get; }
    }

    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType) => sourceType == typeof(string);
        public virtual object ConvertFromInvariantString(string value) => throw new NotSupportedException();
        public virtual string ConvertToInvariantString(object value) => value?.ToString();
    }

    public class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            value = value?.Trim();
            if (string.IsNullOrEmpty(value))
                throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Color)}");
            // Only "#" hex strings, "Default" and the static fields of Color are accepted here;
            // Xamarin.Forms' ColorTypeConverter also reads functional forms such as rgb(...) and
            // hsl(...), which this stub rejects with InvalidOperationException.
            if (value.StartsWith("#"))
                return Color.FromHex(value);
            var name = value.StartsWith("Color.") ? value.Substring(6) : value;
            if (name.Equals("Default", StringComparison.OrdinalIgnoreCase))
                return Color.Default;
            var field = typeof(Color).GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field != null)
                return field.GetValue(null);
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Color)}");
        }
    }

    public class ThicknessTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var p = Numbers(value);
            switch (p.Length)
            {
                case 1: return new Thickness(p[0]);
                case 2: return new Thickness(p[0], p[1]);
                case 4: return new Thickness(p[0], p[1], p[2], p[3]);
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Thickness)}");
        }

        internal static double[] Numbers(string value) =>
            (value ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, NumberStyles.Number, CultureInfo.InvariantCulture)).ToArray();
    }

    public class GridLengthTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            value = value?.Trim() ?? "";
            if (value.Equals("auto", StringComparison.OrdinalIgnoreCase))
                return GridLength.Auto;
            if (value == "*")
                return GridLength.Star;
            if (value.EndsWith("*") && double.TryParse(value.TrimEnd('*'), NumberStyles.Number, CultureInfo.InvariantCulture, out var star))
                return new GridLength(star, GridUnitType.Star);
            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var length))
                return new GridLength(length);
            throw new FormatException($"Cannot convert \"{value}\" into {typeof(GridLength)}");
        }
    }

    public class RowDefinitionCollectionTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var c = new RowDefinitionCollection();
            foreach (var part in value.Split(','))
                c.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(part) });
            return c;
        }
    }

    public class ColumnDefinitionCollectionTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var c = new ColumnDefinitionCollection();
            foreach (var part in value.Split(','))
                c.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(part) });
            return c;
        }
    }

    public class LayoutOptionsConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var name = value?.Trim() ?? "";
            if (name.StartsWith("LayoutOptions."))
                name = name.Substring(14);
            var field = typeof(LayoutOptions).GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
                return field.GetValue(null);
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(LayoutOptions)}");
        }
    }

    public class FontSizeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var size))
                return size;
            var name = value?.Trim() ?? "";
            if (name.StartsWith("NamedSize."))
                name = name.Substring(10);
            if (Enum.TryParse(name, true, out NamedSize named))
                return Device.GetNamedSize(named, typeof(Label));
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(double)}");
        }
    }

    public class FontAttributesConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var result = FontAttributes.None;
            foreach (var part in (value ?? "").Split(new[] { ',', ' ', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Enum.TryParse(part.Trim(), true, out FontAttributes a))
                    throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(FontAttributes)}");
                result |= a;
            }
            return result;
        }
    }

    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            // A null string gives null here, unlike Xamarin.Forms, whose ImageSourceConverter
            // throws InvalidOperationException for null.
            if (value == null)
                return null;
            return Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.Scheme != "file" ? ImageSource.FromUri(uri) : ImageSource.FromFile(value);
        }
    }

    public class UriTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => string.IsNullOrWhiteSpace(value) ? null : new Uri(value, UriKind.RelativeOrAbsolute);
    }

    public class WebViewSourceTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => value == null ? null : new UrlWebViewSource { Url = value };
    }

    public class KeyboardTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var name = value?.Trim() ?? "";
            if (name.StartsWith("Keyboard."))
                name = name.Substring(9);
            var prop = typeof(Keyboard).GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            if (prop != null)
                return prop.GetValue(null);
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Keyboard)}");
        }
    }

    public class BrushTypeConverter : TypeConverter
    {
        /// <summary>
        /// Only a single colour becoming a SolidColorBrush is handled; Xamarin.Forms'
        /// BrushTypeConverter also parses linear-gradient and radial-gradient strings, which fail
        /// in this stub as unconvertible colours.
        /// </summary>
        public override object ConvertFromInvariantString(string value) => new SolidColorBrush((Color)new ColorTypeConverter().ConvertFromInvariantString(value));
    }

    public class TypeTypeConverter : TypeConverter
    {
        internal IXamlTypeResolver Resolver { get; set; }
        public override object ConvertFromInvariantString(string value) =>
            Resolver?.Resolve(value) ?? Type.GetType(value) ?? throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Type)}");
    }

    public class BindablePropertyConverter : TypeConverter
    {
        internal Type TargetType { get; set; }
        public override object ConvertFromInvariantString(string value)
        {
            var type = TargetType;
            var name = value;
            var dot = value.LastIndexOf('.');
            if (dot > 0)
                name = value.Substring(dot + 1);
            var bp = type == null ? null : BindableProperty.Find(type, name);
            return bp ?? throw new XamlParseException($"Can not find a BindableProperty named \"{value}\" on {type?.Name}");
        }
    }

    internal static class ValueConverter
    {
        public static TypeConverter ConverterFor(MemberInfo member, Type type)
        {
            var name = member?.GetCustomAttribute<TypeConverterAttribute>()?.ConverterTypeName
                       ?? member?.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>()?.ConverterTypeName
                       ?? type?.GetCustomAttribute<TypeConverterAttribute>()?.ConverterTypeName;
            if (name == null && type == typeof(Uri)) return new UriTypeConverter();
            if (name == null && type == typeof(ImageSource)) return new ImageSourceConverter();
            if (name == null && type == typeof(Brush)) return new BrushTypeConverter();
            if (name == null && type == typeof(WebViewSource)) return new WebViewSourceTypeConverter();
            if (name == null && type == typeof(Keyboard)) return new KeyboardTypeConverter();
            if (name == null && type == typeof(RowDefinitionCollection)) return new RowDefinitionCollectionTypeConverter();
            if (name == null && type == typeof(ColumnDefinitionCollection)) return new ColumnDefinitionCollectionTypeConverter();
            var t = name == null ? null : Type.GetType(name);
            return t != null && typeof(TypeConverter).IsAssignableFrom(t) ? (TypeConverter)Activator.CreateInstance(t) : null;
        }

        public static object FromString(string text, Type type, MemberInfo member = null)
        {
            var conv = ConverterFor(member, type);
            if (conv != null)
                return conv.ConvertFromInvariantString(text);
            if (TryConvert(text, type, out var result))
                return result;
            throw new InvalidOperationException($"Cannot convert \"{text}\" into {type}");
        }

        public static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            if (type == null || type == typeof(object))
                return true;
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                result = type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
                return true;
            }
            if (type.IsInstanceOfType(value))
                return true;
            type = underlying ?? type;
            try
            {
                if (type == typeof(string))
                {
                    result = value.ToString();
                    return true;
                }
                if (value is string s)
                {
                    if (type.IsEnum)
                    {
                        result = Enum.Parse(type, s.Contains('.') && !char.IsDigit(s[0]) ? s.Substring(s.LastIndexOf('.') + 1) : s, true);
                        return true;
                    }
                    if (type == typeof(TimeSpan)) { result = TimeSpan.Parse(s, CultureInfo.InvariantCulture); return true; }
                    if (type == typeof(Uri)) { result = new Uri(s, UriKind.RelativeOrAbsolute); return true; }
                    var conv = ConverterFor(null, type);
                    if (conv != null) { result = conv.ConvertFromInvariantString(s); return true; }
                }
                if (type.IsEnum && (value is IConvertible))
                {
                    result = Enum.ToObject(type, value);
                    return true;
                }
                var op = FindImplicit(value.GetType(), type);
                if (op != null)
                {
                    result = op.Invoke(null, new[] { value });
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is InvalidOperationException)
            {
            }
            result = null;
            return false;
        }

        private static MethodInfo FindImplicit(Type from, Type to)
        {
            foreach (var t in new[] { to, from })
                for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (var m in b.GetMethods(BindingFlags.Public | BindingFlags.Static))
                        if (m.Name == "op_Implicit" && to.IsAssignableFrom(m.ReturnType) && m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                            return m;
            return null;
        }
    }
}
