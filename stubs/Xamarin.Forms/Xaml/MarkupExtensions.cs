// Stands in for Xamarin.Forms.Xaml: markup extensions, their service interfaces, XAML attributes and LoadFromXaml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public interface IProvideParentValues : IProvideValueTarget
    {
        IEnumerable<object> ParentObjects { get; }
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    public interface IRootObjectProvider
    {
        object RootObject { get; }
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null);
        bool TryResolve(string qualifiedTypeName, out Type type);
    }

    public interface IXmlLineInfoProvider
    {
        IXmlLineInfo XmlLineInfo { get; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
        public XamlParseException(string message, Exception innerException) : base(message, innerException) { }
        public XamlParseException(string message, IXmlLineInfo xmlInfo, Exception innerException = null) : base(Format(message, xmlInfo), innerException) { XmlInfo = xmlInfo; }
        public XamlParseException(string message, IServiceProvider serviceProvider, Exception innerException = null)
            : this(message, (serviceProvider?.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo, innerException) { }

        public IXmlLineInfo XmlInfo { get; }

        private static string Format(string message, IXmlLineInfo info) =>
            info != null && info.HasLineInfo() ? $"Position {info.LineNumber}:{info.LinePosition}. {message}" : message;
    }

    [Flags]
    public enum XamlCompilationOptions { Skip = 1 << 0, Compile = 1 << 1 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "") { FilePath = filePath; }
        public string FilePath { get; }
    }

    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XamlLoader.Load(view, callingType);
            return view;
        }

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            XamlLoader.Load(view, xaml);
            return view;
        }
    }

    [ContentProperty(nameof(Path))]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;
        public BindingMode Mode { get; set; } = BindingMode.Default;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }
        public object Source { get; set; }
        public string UpdateSourceEventName { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider) =>
            new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
            {
                UpdateSourceEventName = UpdateSourceEventName, TargetNullValue = TargetNullValue, FallbackValue = FallbackValue
            };

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty(nameof(Key))]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null) throw new ArgumentNullException(nameof(serviceProvider));
            if (Key == null) throw new XamlParseException("you must specify a key in {StaticResource}", serviceProvider);
            if (!(serviceProvider.GetService(typeof(IProvideValueTarget)) is IProvideParentValues parents))
                throw new ArgumentException("serviceProvider does not provide an IProvideValueTarget");
            foreach (var parent in parents.ParentObjects)
            {
                var dictionary = parent is IResourcesProvider rp ? (rp.IsResourcesCreated ? rp.Resources : null) : parent as ResourceDictionary;
                if (dictionary != null && dictionary.TryGetValue(Key, out var value))
                    return value;
            }
            var app = Application.Current;
            if (app != null && app.Resources.TryGetValue(Key, out var appValue))
                return appValue;
            throw new XamlParseException($"StaticResource not found for key {Key}", serviceProvider);
        }
    }

    [ContentProperty(nameof(Key))]
    public sealed class DynamicResourceExtension : IMarkupExtension<DynamicResource>
    {
        public string Key { get; set; }

        public DynamicResource ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null) throw new XamlParseException("DynamicResource markup require a Key", serviceProvider);
            return new DynamicResource(Key);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty(nameof(Name))]
    public class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null) throw new ArgumentNullException(nameof(serviceProvider));
            var value = (serviceProvider.GetService(typeof(IReferenceProvider)) as IReferenceProvider)?.FindByName(Name);
            if (value != null)
                return value;
            if (!(serviceProvider.GetService(typeof(IProvideValueTarget)) is IProvideParentValues parents))
                throw new ArgumentException("serviceProvider does not provide an IProvideValueTarget");
            foreach (var target in parents.ParentObjects)
            {
                var scope = target as INameScope ?? (target is BindableObject bo ? NameScope.GetNameScope(bo) : null);
                value = scope?.FindByName(Name);
                if (value != null)
                    return value;
            }
            throw new XamlParseException($"Can not find the object referenced by `{Name}`", serviceProvider);
        }
    }

    [ContentProperty(nameof(Member))]
    public class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null serviceProvider gets an ArgumentException here, saying no IXamlTypeResolver
            // was found. Xamarin.Forms instead throws ArgumentNullException for a null
            // serviceProvider, before it looks for the resolver.
            if (!(serviceProvider?.GetService(typeof(IXamlTypeResolver)) is IXamlTypeResolver resolver))
                throw new ArgumentException("No IXamlTypeResolver in IServiceProvider");
            var dot = Member?.LastIndexOf('.') ?? -1;
            if (dot < 0)
                throw new XamlParseException($"Syntax for x:Static is [Member=][prefix:]typeName.staticMemberName", serviceProvider);
            var type = resolver.Resolve(Member.Substring(0, dot), serviceProvider);
            var name = Member.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var field = type.GetField(name, flags);
            if (field != null)
                return field.GetValue(null);
            var property = type.GetProperty(name, flags);
            if (property != null)
                return property.GetValue(null);
            throw new XamlParseException($"No static member found for {Member}", serviceProvider);
        }
    }

    [ContentProperty(nameof(TypeName))]
    public class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }

        public Type ProvideValue(IServiceProvider serviceProvider)
        {
            // As in StaticExtension, a null serviceProvider gives an ArgumentException in this
            // stub, where Xamarin.Forms throws ArgumentNullException. TypeName is passed to the
            // resolver unchecked, so a null or empty name fails in ResolveTypeName rather than in
            // a check of its own.
            if (!(serviceProvider?.GetService(typeof(IXamlTypeResolver)) is IXamlTypeResolver resolver))
                throw new ArgumentException("No IXamlTypeResolver in IServiceProvider");
            return resolver.Resolve(TypeName, serviceProvider);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider) => null;
    }

    [ContentProperty(nameof(Default))]
    public class OnPlatformExtension : IMarkupExtension
    {
        public object Default { get; set; }
        public object Android { get; set; }
        public object iOS { get; set; }
        public object UWP { get; set; }
        public object macOS { get; set; }
        public object GTK { get; set; }
        public object Tizen { get; set; }
        public object WPF { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            var type = (target?.TargetProperty as BindableProperty)?.ReturnType ?? (target?.TargetProperty as PropertyInfo)?.PropertyType;
            var value = GetType().GetProperty(Device.RuntimePlatform ?? "")?.GetValue(this) ?? Default;
            if (value == null)
                return (target?.TargetProperty as BindableProperty)?.DefaultValue;
            if (Converter != null)
                return Converter.Convert(value, type, ConverterParameter, System.Globalization.CultureInfo.CurrentUICulture);
            return value is string s && type != null && type != typeof(object) ? ValueConverter.FromString(s, type, target?.TargetProperty as PropertyInfo) : value;
        }
    }
}

namespace Xamarin.Forms.Xaml.Internals
{
    public class XamlServiceProvider : IServiceProvider
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void Add(Type type, object service) => _services[type] = service;
        public object GetService(Type serviceType) => _services.TryGetValue(serviceType, out var service) ? service : null;
    }

    public class SimpleValueTargetProvider : IProvideParentValues, IReferenceProvider
    {
        private readonly object[] _objectAndParents;
        private readonly INameScope _scope;

        public SimpleValueTargetProvider(object[] objectAndParents, object targetProperty, INameScope scope)
        {
            if (objectAndParents == null) throw new ArgumentNullException(nameof(objectAndParents));
            if (objectAndParents.Length == 0) throw new ArgumentException(nameof(objectAndParents));
            _objectAndParents = objectAndParents;
            TargetProperty = targetProperty;
            _scope = scope;
        }

        public IEnumerable<object> ParentObjects => _objectAndParents;
        public object TargetObject => _objectAndParents[0];
        public object TargetProperty { get; }

        public object FindByName(string name)
        {
            var value = _scope?.FindByName(name);
            if (value != null)
                return value;
            foreach (var bo in _objectAndParents.OfType<BindableObject>())
                if ((value = NameScope.GetNameScope(bo)?.FindByName(name)) != null)
                    return value;
            return null;
        }
    }
}
