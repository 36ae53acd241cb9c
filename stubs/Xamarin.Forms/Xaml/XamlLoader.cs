// Stands in for Xamarin.Forms.Xaml: the runtime XAML loader (embedded .xaml found by x:Class, built onto the existing root).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    internal static class XamlLoader
    {
        private static readonly ConcurrentDictionary<Assembly, Dictionary<string, string>> ClassIndex = new ConcurrentDictionary<Assembly, Dictionary<string, string>>();

        public static void Load(object view, Type callingType)
        {
            var assembly = callingType.Assembly;
            var index = ClassIndex.GetOrAdd(assembly, IndexResources);
            if (!index.TryGetValue(callingType.FullName, out var resource))
                throw new XamlParseException($"No embedded XAML with x:Class=\"{callingType.FullName}\" in assembly {assembly.GetName().Name} (embed the .xaml as an EmbeddedResource)");
            new XamlBuilder(resource, assembly, view).Load(ReadResource(assembly, resource));
        }

        public static void Load(object view, string xaml) => new XamlBuilder("(string)", view.GetType().Assembly, view).Load(xaml);

        internal static string ReadResource(Assembly assembly, string name)
        {
            using (var stream = assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream ?? throw new XamlParseException($"Resource {name} not found in {assembly.GetName().Name}"), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        // x:Class of every embedded .xaml of the assembly.
        private static Dictionary<string, string> IndexResources(Assembly assembly)
        {
            var index = new Dictionary<string, string>();
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                var xClass = ReadClass(assembly, name);
                if (xClass != null)
                    index[xClass] = name;
            }
            return index;
        }

        internal static string ReadClass(Assembly assembly, string name)
        {
            try
            {
                using (var stream = assembly.GetManifestResourceStream(name))
                using (var reader = XmlReader.Create(stream))
                    return reader.MoveToContent() == XmlNodeType.Element ? reader.GetAttribute("Class", XamlBuilder.XNs) : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }

    // One XAML file: builds elements onto its root and makes DataTemplates that build their content anew each time.
    internal sealed class XamlBuilder
    {
        public const string XfNs = "http://xamarin.com/schemas/2014/forms";
        public const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const string XNs2006 = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly string[] FormsNamespaces = { "Xamarin.Forms", "Xamarin.Forms.Xaml", "Xamarin.Forms.Shapes" };
        private static readonly Dictionary<string, Type> XTypes = new Dictionary<string, Type>
        {
            ["String"] = typeof(string), ["Object"] = typeof(object), ["Boolean"] = typeof(bool), ["Byte"] = typeof(byte), ["Char"] = typeof(char),
            ["Int16"] = typeof(short), ["Int32"] = typeof(int), ["Int64"] = typeof(long), ["Single"] = typeof(float), ["Double"] = typeof(double),
            ["Decimal"] = typeof(decimal), ["TimeSpan"] = typeof(TimeSpan), ["DateTime"] = typeof(DateTime), ["Uri"] = typeof(Uri),
        };
        private static readonly ConcurrentDictionary<string, Type> TypeCache = new ConcurrentDictionary<string, Type>();

        private readonly string _path;
        private readonly Assembly _assembly;
        private readonly object _root;

        public XamlBuilder(string path, Assembly assembly, object root)
        {
            _path = path.Replace('\\', '/');
            _assembly = assembly;
            _root = root;
        }

        private sealed class Context
        {
            public Context(Context parent) { Parent = parent; }
            public INameScope Scope { get; } = new NameScope();
            public Context Parent { get; }
            public List<Action> Deferred { get; } = new List<Action>();

            public object FindByName(string name)
            {
                for (var c = this; c != null; c = c.Parent)
                {
                    var value = c.Scope.FindByName(name);
                    if (value != null)
                        return value;
                }
                return null;
            }

            public void RunDeferred()
            {
                foreach (var action in Deferred.ToList())
                    action();
                Deferred.Clear();
            }
        }

        // What a property, attached property or event of an element resolves to.
        private sealed class Member
        {
            public string Name;
            public BindableProperty Bindable;
            public PropertyInfo Property;
            public EventInfo Event;
            public MethodInfo AttachedSetter;
            public Type Type => Bindable?.ReturnType ?? Property?.PropertyType ?? AttachedSetter?.GetParameters()[1].ParameterType;
            public object Target => (object)Bindable ?? Property;
        }

        public void Load(string xaml)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            }
            catch (XmlException e)
            {
                throw new XamlParseException($"{_path}({e.LineNumber},{e.LinePosition}): {e.Message}", e);
            }
            var context = new Context(null);
            if (_root is BindableObject bindable)
                NameScope.SetNameScope(bindable, context.Scope);
            Apply(_root, doc.Root, context, new List<object> { _root }, new HashSet<XName>());
            context.RunDeferred();
        }

        /// <summary>
        /// The position goes into the message text as "path(line,col): message", and the exception
        /// is built with the message-only constructor, so its XmlInfo stays null. Load errors from
        /// Xamarin.Forms carry the IXmlLineInfo and a "Position line:col." prefix instead.
        /// </summary>
        private XamlParseException Error(XObject node, string message, Exception inner = null)
        {
            var info = (IXmlLineInfo)node;
            return new XamlParseException(info != null && info.HasLineInfo() ? $"{_path}({info.LineNumber},{info.LinePosition}): {message}" : $"{_path}: {message}", inner);
        }

        private static Exception Unwrap(Exception e) => e is TargetInvocationException t && t.InnerException != null ? Unwrap(t.InnerException) : e;

        // ---- elements -------------------------------------------------------------------------------------------

        private void Apply(object obj, XElement el, Context context, List<object> stack, HashSet<XName> consumed)
        {
            var name = el.Attribute(XName.Get("Name", XNs))?.Value ?? el.Attribute(XName.Get("Name", XNs2006))?.Value;
            if (name != null)
            {
                try
                {
                    context.Scope.RegisterName(name, obj);
                    if (obj is Element named && named.StyleId == null)
                        named.StyleId = name;
                }
                catch (ArgumentException e)
                {
                    throw Error(el, e.Message);
                }
            }

            // Every attribute in either x namespace is dropped here. Of these, only x:Name, x:Key,
            // x:Arguments and x:TypeArguments are read anywhere else, so x:FactoryMethod has no
            // effect in this stub. Xamarin.Forms uses x:FactoryMethod with x:Arguments to build
            // the element through a static method.
            var attributes = el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != XNs && a.Name.NamespaceName != XNs2006 && !consumed.Contains(a.Name))
                .OrderBy(a => obj is Setter && a.Name.LocalName == "Property" ? 0 : 1).ToList();
            foreach (var attribute in attributes)
                ApplyAttribute(obj, el, attribute, context, stack);

            foreach (var child in el.Elements())
            {
                if (child.Name.NamespaceName == XNs && child.Name.LocalName == "Arguments")
                    continue;
                if (IsPropertyElement(child))
                    ApplyPropertyElement(obj, el, child, context, stack);
                else
                    AssignContent(obj, el, CreateValue(child, context, stack), child, context, stack);
            }

            var text = TextOf(el);
            if (!el.HasElements && text != null)
                AssignContent(obj, el, text, el, context, stack);
        }

        private static string TextOf(XElement el)
        {
            var text = string.Concat(el.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
            return text.Length == 0 ? null : text;
        }

        private static bool IsPropertyElement(XElement el) => el.Name.LocalName.Contains('.');

        private object CreateValue(XElement el, Context context, List<object> stack)
        {
            try
            {
                return CreateValueCore(el, context, stack);
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception e)
            {
                e = Unwrap(e);
                throw Error(el, $"Cannot create {el.Name.LocalName}: {e.Message}", e);
            }
        }

        private object CreateValueCore(XElement el, Context context, List<object> stack)
        {
            if (el.Name.NamespaceName == XNs && XTypes.TryGetValue(el.Name.LocalName, out var primitive))
                return TextOf(el) == null ? (primitive.IsValueType ? Activator.CreateInstance(primitive) : null) : ValueConverter.FromString(TextOf(el), primitive);

            var type = ResolveElementType(el);
            if (typeof(ElementTemplate).IsAssignableFrom(type))
                return CreateTemplate(type, el, context, stack);

            var text = TextOf(el);
            if (!el.HasElements && text != null && (type.IsEnum || type.IsPrimitive || type == typeof(string) || ValueConverter.ConverterFor(null, type) != null))
                return ValueConverter.FromString(text, type);

            var consumed = new HashSet<XName>();
            object obj;
            var arguments = el.Element(XName.Get("Arguments", XNs));
            if (arguments != null)
                obj = Construct(type, arguments.Elements().Select(a => CreateValue(a, context, stack)).ToArray(), el);
            else if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null)
                obj = Activator.CreateInstance(type);
            else
                obj = ConstructFromAttributes(type, el, consumed, context, stack);

            var inner = new List<object> { obj };
            inner.AddRange(stack);
            Apply(obj, el, context, inner, consumed);

            if (obj is IMarkupExtension extension)
                return extension.ProvideValue(Services(el, context, stack, null));
            return obj;
        }

        private object Construct(Type type, object[] args, XElement el)
        {
            foreach (var ctor in type.GetConstructors().Where(c => c.GetParameters().Length == args.Length))
            {
                var parameters = ctor.GetParameters();
                var converted = new object[args.Length];
                var ok = true;
                for (var i = 0; i < args.Length && ok; i++)
                    ok = ValueConverter.TryConvert(args[i], parameters[i].ParameterType, out converted[i]);
                if (ok)
                    return ctor.Invoke(converted);
            }
            throw Error(el, $"No constructor of {type.Name} takes {args.Length} x:Arguments of these types");
        }

        // A type without a parameterless constructor (Style, DataTrigger, LinearItemsLayout...) is built from the attributes
        // named like its constructor's parameters ([Parameter("TargetType")] or the parameter name).
        private object ConstructFromAttributes(Type type, XElement el, HashSet<XName> consumed, Context context, List<object> stack)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                var attributes = parameters.Select(p => el.Attributes().FirstOrDefault(a => a.Name.Namespace == XNamespace.None &&
                    string.Equals(a.Name.LocalName, p.GetCustomAttribute<ParameterAttribute>()?.Name ?? p.Name, StringComparison.OrdinalIgnoreCase))).ToArray();
                if (attributes.Any(a => a == null))
                    continue;
                var args = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                    args[i] = IsMarkup(attributes[i].Value)
                        ? EvaluateMarkup(attributes[i].Value, el, context, stack, null)
                        : ConvertLiteral(attributes[i].Value, parameters[i].ParameterType, null, el, attributes[i]);
                foreach (var a in attributes)
                    consumed.Add(a.Name);
                return ctor.Invoke(args);
            }
            throw Error(el, $"{type.Name} has no parameterless constructor and its constructor parameters are not given as attributes");
        }

        private object CreateTemplate(Type type, XElement el, Context context, List<object> stack)
        {
            var template = (ElementTemplate)Activator.CreateInstance(type);
            var captured = new List<object> { template };
            captured.AddRange(stack);
            foreach (var child in el.Elements().Where(IsPropertyElement))
                ApplyPropertyElement(template, el, child, context, captured);
            var content = el.Elements().FirstOrDefault(e => !IsPropertyElement(e));
            if (content != null)
            {
                ((IDataTemplate)template).LoadTemplate = () =>
                {
                    var inner = new Context(context);
                    var obj = CreateValue(content, inner, captured);
                    if (obj is BindableObject bindable)
                        NameScope.SetNameScope(bindable, inner.Scope);
                    inner.RunDeferred();
                    return obj;
                };
            }
            return template;
        }

        // ---- attributes -----------------------------------------------------------------------------------------

        private void ApplyAttribute(object obj, XElement el, XAttribute attribute, Context context, List<object> stack)
        {
            var value = attribute.Value;
            if (obj is ResourceDictionary dictionary && attribute.Name.LocalName == "Source")
            {
                LoadSource(dictionary, value, attribute);
                return;
            }
            if (obj is Setter setter)
            {
                ApplySetterAttribute(setter, el, attribute, context, stack);
                return;
            }
            var member = ResolveMember(obj, el, attribute.Name, attribute);
            if (member.Event != null)
            {
                WireEvent(obj, member.Event, value, attribute);
                return;
            }
            if (!IsMarkup(value))
            {
                SetMember(obj, member, ConvertLiteral(value.StartsWith("{}") ? value.Substring(2) : value, member.Type, member.Property, el, attribute), attribute);
                return;
            }
            void Set() => SetMember(obj, member, EvaluateMarkup(value, el, context, stack, member.Target), attribute);
            try
            {
                Set();
            }
            catch (XamlParseException) when (value.Contains(":Reference"))
            {
                context.Deferred.Add(Set);
            }
        }

        private void ApplySetterAttribute(Setter setter, XElement el, XAttribute attribute, Context context, List<object> stack)
        {
            var targetType = stack.OfType<Style>().Select(s => s.TargetType).Concat(stack.OfType<TriggerBase>().Select(t => t.TargetType)).FirstOrDefault();
            var value = attribute.Value;
            switch (attribute.Name.LocalName)
            {
                case "Property":
                    setter.Property = ResolveBindableProperty(value, targetType, el, attribute);
                    break;
                case "Value":
                    if (IsMarkup(value))
                        setter.Value = EvaluateMarkup(value, el, context, stack, setter.Property);
                    else
                    {
                        var clr = targetType == null || setter.Property == null ? null : BindingExpression.FindProperty(targetType, setter.Property.PropertyName);
                        setter.Value = setter.Property == null ? value : ConvertLiteral(value, setter.Property.ReturnType, clr, el, attribute);
                    }
                    break;
                default:
                    SetMember(setter, ResolveMember(setter, el, attribute.Name, attribute), value, attribute);
                    break;
            }
        }

        private BindableProperty ResolveBindableProperty(string value, Type targetType, XElement el, XObject node)
        {
            var name = value;
            var dot = value.LastIndexOf('.');
            if (dot > 0)
            {
                targetType = ResolveTypeName(value.Substring(0, dot), el) ?? throw Error(node, $"Type {value.Substring(0, dot)} not found");
                name = value.Substring(dot + 1);
            }
            if (targetType == null)
                throw Error(node, $"No TargetType to find the property \"{value}\" on");
            return BindableProperty.Find(targetType, name) ?? throw Error(node, $"Can not find a BindableProperty \"{name}\" on {targetType.Name}");
        }

        private void WireEvent(object obj, EventInfo ev, string handlerName, XObject node)
        {
            MethodInfo method = null;
            for (var t = _root.GetType(); t != null && method == null; t = t.BaseType)
                method = t.GetMethod(handlerName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (method == null)
                throw Error(node, $"No method {handlerName} on type {_root.GetType()} found for event {ev.Name}");
            try
            {
                ev.AddEventHandler(obj, method.IsStatic ? Delegate.CreateDelegate(ev.EventHandlerType, method) : Delegate.CreateDelegate(ev.EventHandlerType, _root, method));
            }
            catch (ArgumentException e)
            {
                throw Error(node, $"Method {handlerName} does not have the signature of event {ev.Name}", e);
            }
        }

        private Member ResolveMember(object obj, XElement el, XName attributeName, XObject node)
        {
            var local = attributeName.LocalName;
            var type = obj.GetType();
            var dot = local.LastIndexOf('.');
            if (dot > 0)
            {
                var ns = attributeName.Namespace == XNamespace.None ? el.GetDefaultNamespace() : attributeName.Namespace;
                var typeName = local.Substring(0, dot);
                var name = local.Substring(dot + 1);
                var owner = TryResolve(ns.NamespaceName, typeName, null);
                if (!IsOwnType(obj, owner, typeName))
                {
                    if (owner == null)
                        throw Error(node, $"Type {typeName} not found in xmlns {ns.NamespaceName}");
                    var attached = new Member
                    {
                        Name = name,
                        Bindable = BindableProperty.Find(owner, name),
                        AttachedSetter = owner.GetMethod("Set" + name, BindingFlags.Public | BindingFlags.Static),
                    };
                    if (attached.Bindable == null && attached.AttachedSetter == null)
                        throw Error(node, $"No property, bindable property, or event found for '{name}' on {owner.Name}");
                    return attached;
                }
                local = name;
            }
            var member = new Member
            {
                Name = local,
                Event = type.GetEvent(local, BindingFlags.Public | BindingFlags.Instance),
                Bindable = BindableProperty.Find(type, local),
                Property = BindingExpression.FindProperty(type, local),
            };
            if (member.Event == null && member.Bindable == null && member.Property == null)
                throw Error(node, $"No property, bindable property, or event found for '{local}' on {type.Name}");
            return member;
        }

        private static bool IsOwnType(object obj, Type owner, string typeName)
        {
            if (owner != null && owner.IsInstanceOfType(obj))
                return true;
            for (var t = obj.GetType(); t != null; t = t.BaseType)
                if (t.Name == typeName || (t.IsGenericType && t.Name.Split('`')[0] == typeName))
                    return owner == null || t.Namespace == owner.Namespace || owner.IsGenericTypeDefinition;
            return false;
        }

        private object ConvertLiteral(string text, Type type, MemberInfo member, XElement el, XObject node)
        {
            if (type == null || type == typeof(string) || type == typeof(object))
                return text;
            try
            {
                if (type == typeof(Type))
                    return ResolveTypeName(text, el) ?? throw new XamlParseException($"Type {text} not found");
                if (type == typeof(BindableProperty))
                    return ResolveBindableProperty(text, null, el, node);
                return ValueConverter.FromString(text, type, member);
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception e)
            {
                e = Unwrap(e);
                throw Error(node, $"Cannot convert \"{text}\" into {type.Name}: {e.Message}", e);
            }
        }

        private void SetMember(object obj, Member member, object value, XObject node)
        {
            try
            {
                var clrType = member.Property?.PropertyType;
                var keepBinding = clrType != null && typeof(BindingBase).IsAssignableFrom(clrType);
                if (member.Bindable != null && obj is BindableObject bindable)
                {
                    if (value is BindingBase binding && !keepBinding)
                        bindable.SetBinding(member.Bindable, binding);
                    else if (value is DynamicResource dynamic)
                    {
                        if (!(bindable is Element element))
                            throw new XamlParseException($"DynamicResource can only be set on an Element, not on {obj.GetType().Name}");
                        element.SetDynamicResource(member.Bindable, dynamic.Key);
                    }
                    else
                        bindable.SetValue(member.Bindable, Coerce(value, member.Bindable.ReturnType));
                    return;
                }
                if (member.AttachedSetter != null)
                {
                    member.AttachedSetter.Invoke(null, new[] { obj, Coerce(value, member.Type) });
                    return;
                }
                if (member.Property == null)
                    throw new XamlParseException($"No property {member.Name} on {obj.GetType().Name}");
                if (member.Property.CanWrite && member.Property.SetMethod.IsPublic)
                    member.Property.SetValue(obj, Coerce(value, member.Property.PropertyType));
                else if (member.Property.GetValue(obj) is object collection && value is IEnumerable items && !(value is string))
                    foreach (var item in items)
                        AddToCollection(collection, item, null, node);
                else
                    throw new XamlParseException($"Property {member.Name} of {obj.GetType().Name} is read-only");
            }
            catch (XamlParseException e) when (!e.Message.StartsWith(_path))
            {
                throw Error(node, e.Message, e);
            }
            catch (Exception e) when (!(e is XamlParseException))
            {
                e = Unwrap(e);
                throw Error(node, $"Cannot assign property \"{member.Name}\": {e.Message}", e);
            }
        }

        private static object Coerce(object value, Type type)
        {
            if (value is string s && type != typeof(string) && type != typeof(object))
                return ValueConverter.FromString(s, type);
            if (!ValueConverter.TryConvert(value, type, out var converted))
                throw new InvalidCastException($"Value of type {value?.GetType().Name} does not fit {type.Name}");
            return converted;
        }

        // ---- property elements and content ----------------------------------------------------------------------

        private void ApplyPropertyElement(object obj, XElement parent, XElement el, Context context, List<object> stack)
        {
            var member = ResolveMember(obj, parent, el.Name, el);
            var children = el.Elements().ToList();
            if (children.Count == 0)
            {
                var text = TextOf(el);
                if (text != null)
                    SetMember(obj, member, ConvertLiteral(text, member.Type, member.Property, el, el), el);
                return;
            }
            foreach (var child in children)
                AssignToMember(obj, member, CreateValue(child, context, stack), child);
        }

        // A value that fits the property is set; otherwise it is added to the collection the property holds.
        private void AssignToMember(object obj, Member member, object value, XElement el)
        {
            var type = member.Type;
            var canSet = member.Bindable != null || member.AttachedSetter != null || (member.Property?.CanWrite == true && member.Property.SetMethod.IsPublic);
            var current = member.Property != null && member.Property.CanRead ? member.Property.GetValue(obj)
                : member.Bindable != null && obj is BindableObject b ? b.GetValue(member.Bindable) : null;
            var isCollection = current is IEnumerable && !(current is string);
            var fits = value == null || value is BindingBase || value is DynamicResource || type.IsInstanceOfType(value)
                       || (!isCollection && (value is string || ValueConverter.TryConvert(value, type, out _)));
            if (canSet && fits)
                SetMember(obj, member, value, el);
            else if (isCollection)
                AddToCollection(current, value, el, el);
            else
                throw Error(el, $"Cannot assign {value?.GetType().Name} to {member.Name} of {obj.GetType().Name}");
        }

        private void AssignContent(object obj, XElement parent, object value, XElement el, Context context, List<object> stack)
        {
            if (obj is ResourceDictionary || (obj is IEnumerable && ContentPropertyOf(obj.GetType()) == null))
            {
                AddToCollection(obj, value, el, el);
                return;
            }
            var name = ContentPropertyOf(obj.GetType());
            if (name == null)
                throw Error(el, $"{obj.GetType().Name} has no content property to hold {el.Name.LocalName}");
            var member = new Member { Name = name, Bindable = BindableProperty.Find(obj.GetType(), name), Property = BindingExpression.FindProperty(obj.GetType(), name) };
            if (value is string text && member.Type != null && member.Type != typeof(string) && member.Type != typeof(object))
                value = ConvertLiteral(text, member.Type, member.Property, parent, el);
            AssignToMember(obj, member, value, el);
        }

        private static string ContentPropertyOf(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var attribute = t.GetCustomAttribute<ContentPropertyAttribute>(false);
                if (attribute != null)
                    return attribute.Name;
            }
            return null;
        }

        private void AddToCollection(object collection, object value, XElement el, XObject node)
        {
            if (collection is ResourceDictionary dictionary)
            {
                var key = el?.Attribute(XName.Get("Key", XNs))?.Value;
                try
                {
                    if (key != null)
                        dictionary.Add(key, value);
                    else if (value is Style style)
                        dictionary.Add(style);
                    else if (value is ResourceDictionary merged)
                        dictionary.MergedDictionaries.Add(merged);
                    else
                        throw Error(node, "Resources in a ResourceDictionary require a x:Key attribute");
                }
                catch (ArgumentException e)
                {
                    throw Error(node, e.Message, e);
                }
                return;
            }
            if (collection is IList list && !list.IsFixedSize)
            {
                list.Add(value);
                return;
            }
            var add = collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            if (add == null)
                throw Error(node, $"Cannot add {value?.GetType().Name} to {collection.GetType().Name}");
            add.Invoke(collection, new[] { value });
        }

        // ResourceDictionary Source: another embedded .xaml, found relative to this one's path (or, failing that, by its end).
        private void LoadSource(ResourceDictionary dictionary, string source, XObject node)
        {
            var names = _assembly.GetManifestResourceNames();
            var parts = new List<string>(_path.Split('/'));
            parts.RemoveAt(parts.Count - 1);
            var relative = source.Replace('\\', '/');
            if (relative.StartsWith("/"))
                parts.Clear();
            foreach (var part in relative.Split('/'))
            {
                if (part == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (part != "." && part.Length > 0) parts.Add(part);
            }
            var wanted = string.Join("/", parts);
            var tail = string.Join("/", relative.Split('/').Where(p => p != ".." && p != "." && p.Length > 0));
            var name = names.FirstOrDefault(n => n.Replace('\\', '/') == wanted);
            if (name == null)
            {
                var matches = names.Where(n => n.Replace('\\', '/') == tail || n.Replace('\\', '/').EndsWith("/" + tail)).ToList();
                if (matches.Count != 1)
                    throw Error(node, $"ResourceDictionary Source \"{source}\" not found among the embedded .xaml ({wanted})");
                name = matches[0];
            }
            var xClass = XamlLoader.ReadClass(_assembly, name);
            var type = xClass == null ? null : _assembly.GetType(xClass);
            ResourceDictionary loaded;
            if (type != null && typeof(ResourceDictionary).IsAssignableFrom(type))
                loaded = (ResourceDictionary)Activator.CreateInstance(type);
            else
            {
                loaded = new ResourceDictionary();
                new XamlBuilder(name, _assembly, loaded).Load(XamlLoader.ReadResource(_assembly, name));
            }
            dictionary.Source = new Uri(source, UriKind.RelativeOrAbsolute);
            dictionary.MergedDictionaries.Add(loaded);
        }

        // ---- markup extensions ----------------------------------------------------------------------------------

        private static bool IsMarkup(string value) => value.StartsWith("{") && !value.StartsWith("{}");

        private sealed class MarkupNode
        {
            public string TypeName;
            public readonly List<(string Name, object Value)> Arguments = new List<(string, object)>();
        }

        private object EvaluateMarkup(string text, XElement el, Context context, List<object> stack, object targetProperty)
        {
            MarkupNode node;
            try
            {
                var position = 0;
                node = ParseMarkup(text, ref position);
                if (text.Substring(position).Trim().Length > 0)
                    throw new FormatException("unexpected text after '}'");
            }
            catch (FormatException e)
            {
                throw Error(el, $"Invalid markup extension \"{text}\": {e.Message}", e);
            }
            return Evaluate(node, el, context, stack, targetProperty);
        }

        internal static object ParseMarkupForCheck(string text)
        {
            var position = 0;
            return ParseMarkup(text, ref position);
        }

        private static MarkupNode ParseMarkup(string s, ref int i)
        {
            if (i >= s.Length || s[i] != '{')
                throw new FormatException("'{' expected");
            i++;
            var node = new MarkupNode();
            var start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '}' && s[i] != ',')
                i++;
            node.TypeName = s.Substring(start, i - start);
            if (node.TypeName.Length == 0)
                throw new FormatException("markup extension name expected");
            while (true)
            {
                SkipSpaces(s, ref i);
                if (i >= s.Length)
                    throw new FormatException("'}' expected");
                if (s[i] == '}')
                {
                    i++;
                    return node;
                }
                if (s[i] == ',')
                {
                    i++;
                    SkipSpaces(s, ref i);
                }
                string name = null;
                var save = i;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.' || s[i] == ':'))
                    i++;
                var candidate = s.Substring(save, i - save);
                SkipSpaces(s, ref i);
                if (candidate.Length > 0 && i < s.Length && s[i] == '=')
                {
                    name = candidate;
                    i++;
                    SkipSpaces(s, ref i);
                }
                else
                    i = save;
                node.Arguments.Add((name, ParseValue(s, ref i)));
            }
        }

        private static void SkipSpaces(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }

        private static object ParseValue(string s, ref int i)
        {
            if (i < s.Length && s[i] == '{' && !(i + 1 < s.Length && s[i + 1] == '}'))
                return ParseMarkup(s, ref i);
            if (i < s.Length && (s[i] == '\'' || s[i] == '"'))
            {
                var quote = s[i++];
                var sb = new StringBuilder();
                while (i < s.Length && s[i] != quote)
                {
                    if (s[i] == '\\' && i + 1 < s.Length)
                        i++;
                    sb.Append(s[i++]);
                }
                if (i >= s.Length)
                    throw new FormatException("unterminated quoted value");
                i++;
                return sb.ToString();
            }
            var value = new StringBuilder();
            var depth = 0;
            while (i < s.Length && (depth > 0 || (s[i] != ',' && s[i] != '}')))
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                    i++;
                else if (s[i] == '{')
                    depth++;
                else if (s[i] == '}')
                    depth--;
                value.Append(s[i++]);
            }
            var text = value.ToString().Trim();
            return text.StartsWith("{}") ? text.Substring(2) : text;
        }

        private object Evaluate(MarkupNode node, XElement el, Context context, List<object> stack, object targetProperty)
        {
            var type = ResolveTypeName(node.TypeName, el, true) ?? throw Error(el, $"Markup extension {node.TypeName} not found");
            object extension;
            try
            {
                extension = Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                throw Error(el, $"Cannot create markup extension {type.Name}: {Unwrap(e).Message}", e);
            }
            foreach (var (name, raw) in node.Arguments)
            {
                var propertyName = name ?? ContentPropertyOf(type) ?? throw Error(el, $"{type.Name} takes no positional argument");
                var property = BindingExpression.FindProperty(type, propertyName) ?? throw Error(el, $"{type.Name} has no property {propertyName}");
                var value = raw is MarkupNode inner ? Evaluate(inner, el, context, new List<object> { extension }.Concat(stack).ToList(), property) : raw;
                try
                {
                    property.SetValue(extension, value is string s ? ConvertLiteral(s, property.PropertyType, property, el, el) : Coerce(value, property.PropertyType));
                }
                catch (Exception e) when (!(e is XamlParseException))
                {
                    throw Error(el, $"Cannot set {propertyName} of {type.Name}: {Unwrap(e).Message}", e);
                }
            }
            if (!(extension is IMarkupExtension markup))
                throw Error(el, $"{type.Name} is not a markup extension");
            try
            {
                return markup.ProvideValue(Services(el, context, stack, targetProperty));
            }
            catch (XamlParseException e) when (!e.Message.StartsWith(_path))
            {
                throw Error(el, e.Message, e);
            }
            catch (Exception e) when (!(e is XamlParseException))
            {
                throw Error(el, $"{type.Name}: {Unwrap(e).Message}", e);
            }
        }

        private IServiceProvider Services(XElement el, Context context, List<object> stack, object targetProperty) =>
            new ServiceProvider(this, el, context, stack, targetProperty);

        private sealed class ServiceProvider : IServiceProvider, IProvideParentValues, IReferenceProvider, IRootObjectProvider, IXamlTypeResolver, IXmlLineInfoProvider
        {
            private readonly XamlBuilder _builder;
            private readonly XElement _el;
            private readonly Context _context;
            private readonly List<object> _stack;

            public ServiceProvider(XamlBuilder builder, XElement el, Context context, List<object> stack, object targetProperty)
            {
                _builder = builder; _el = el; _context = context; _stack = stack; TargetProperty = targetProperty;
            }

            public object GetService(Type serviceType) => serviceType.IsInstanceOfType(this) ? this : null;
            public object TargetObject => _stack.FirstOrDefault();
            public object TargetProperty { get; }
            public IEnumerable<object> ParentObjects => _stack;
            public object FindByName(string name) => _context.FindByName(name);
            public object RootObject => _builder._root;
            public IXmlLineInfo XmlLineInfo => _el;

            public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null) =>
                _builder.ResolveTypeName(qualifiedTypeName, _el) ?? throw new XamlParseException($"Type {qualifiedTypeName} not found");

            public bool TryResolve(string qualifiedTypeName, out Type type) => (type = _builder.ResolveTypeName(qualifiedTypeName, _el)) != null;
        }

        // ---- types ----------------------------------------------------------------------------------------------

        private Type ResolveElementType(XElement el)
        {
            var arguments = el.Attribute(XName.Get("TypeArguments", XNs))?.Value;
            var typeArgs = arguments?.Split(',').Select(a => ResolveTypeName(a.Trim(), el) ?? throw Error(el, $"Type {a.Trim()} not found")).ToArray();
            return ResolveType(el.Name.NamespaceName, el.Name.LocalName, typeArgs, el);
        }

        // "prefix:Name" (or "Name" in the default namespace), nested types as "Outer+Inner".
        public Type ResolveTypeName(string qualified, XElement el, bool markup = false)
        {
            var colon = qualified.IndexOf(':');
            var ns = colon < 0 ? el.GetDefaultNamespace() : el.GetNamespaceOfPrefix(qualified.Substring(0, colon));
            if (ns == null)
                return null;
            var name = colon < 0 ? qualified : qualified.Substring(colon + 1);
            return markup ? TryResolve(ns.NamespaceName, name + "Extension", null) ?? TryResolve(ns.NamespaceName, name, null) : TryResolve(ns.NamespaceName, name, null);
        }

        private Type ResolveType(string ns, string name, Type[] typeArgs, XObject node) =>
            TryResolve(ns, name, typeArgs) ?? throw Error(node, $"Type {name} not found in xmlns {ns}");

        private Type TryResolve(string ns, string name, Type[] typeArgs)
        {
            if ((ns == XNs || ns == XNs2006) && typeArgs == null && XTypes.TryGetValue(name, out var primitive))
                return primitive;
            var clrName = typeArgs == null || typeArgs.Length == 0 ? name : name + "`" + typeArgs.Length;
            var type = TypeCache.GetOrAdd(ns + "|" + clrName + "|" + _assembly.FullName, _ => Find(ns, clrName));
            return type != null && typeArgs != null && typeArgs.Length > 0 ? type.MakeGenericType(typeArgs) : type;
        }

        private Type Find(string ns, string clrName)
        {
            if (ns == XfNs || ns == XNs || ns == XNs2006)
                return FormsNamespaces.Select(n => typeof(Element).Assembly.GetType(n + "." + clrName)).FirstOrDefault(t => t != null);
            // Any xmlns other than the Forms URI, the x URIs, and the clr-namespace: or using:
            // forms resolves to null in this stub. Xamarin.Forms also maps custom xmlns URIs to
            // CLR namespaces through [XmlnsDefinition] attributes on assemblies, and none of those
            // are read here.
            if (!ns.StartsWith("clr-namespace:") && !ns.StartsWith("using:"))
                return null;
            var parts = ns.Substring(ns.IndexOf(':') + 1).Split(';');
            var fullName = parts[0].Trim() + "." + clrName;
            var assemblyName = parts.Skip(1).Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly="))?.Substring(9);
            foreach (var assembly in Candidates(assemblyName))
            {
                var type = assembly.GetType(fullName);
                if (type != null)
                    return type;
            }
            return null;
        }

        private IEnumerable<Assembly> Candidates(string assemblyName)
        {
            if (assemblyName != null)
            {
                Assembly named = null;
                try
                {
                    named = Assembly.Load(new AssemblyName(assemblyName));
                }
                catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
                {
                }
                if (named != null)
                    yield return named;
            }
            yield return _assembly;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => AssemblyLoadContext.GetLoadContext(a) == AssemblyLoadContext.GetLoadContext(_assembly)))
                yield return assembly;
            foreach (var reference in _assembly.GetReferencedAssemblies())
            {
                Assembly loaded = null;
                try
                {
                    loaded = Assembly.Load(reference);
                }
                catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
                {
                }
                if (loaded != null)
                    yield return loaded;
            }
        }
    }
}
