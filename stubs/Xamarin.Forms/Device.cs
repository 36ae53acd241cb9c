// Stands in for Xamarin.Forms: Device, DependencyService, MessagingCenter, Command, OnPlatform and the registrar of exported handlers/effects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";
        public const string macOS = "macOS";
        public const string GTK = "GTK";
        public const string Tizen = "Tizen";
        public const string WPF = "WPF";

        // Set by the platform's Forms.Init.
        public static string RuntimePlatform { get; set; } = Android;
        public static TargetIdiom Idiom { get; set; } = TargetIdiom.Phone;

        // Platform hooks: how to post to the main thread, whether the caller is off it, and how to open a URI.
        public static Action<Action> MainThreadInvoker { get; set; }
        public static Func<bool> IsInvokeRequiredHook { get; set; }
        public static Action<Uri> OpenUriHook { get; set; }

        public static bool IsInvokeRequired => IsInvokeRequiredHook?.Invoke() ?? false;

        /// <summary>
        /// With no invoker hook and no SynchronizationContext, the action runs at once on the
        /// calling thread, whereas Xamarin.Forms always posts it to the UI thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (MainThreadInvoker != null)
                MainThreadInvoker(action);
            else if (SynchronizationContext.Current != null)
                SynchronizationContext.Current.Post(_ => action(), null);
            else
                action();
        }

        internal static void RunOnMainThread(Action action)
        {
            if (IsInvokeRequired)
                BeginInvokeOnMainThread(action);
            else
                action();
        }

        /// <summary>
        /// Without a hook, the URI is silently dropped, whereas Xamarin.Forms opens it on the
        /// device.
        /// </summary>
        public static void OpenUri(Uri uri) => OpenUriHook?.Invoke(uri);

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());
        public static double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => GetNamedSize(size, targetElementType);

        /// <summary>
        /// Returns fixed sizes whatever the element type or platform, and the overload taking
        /// useOldSizes ignores that flag; Xamarin.Forms asks the platform for these values.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return targetElementType == typeof(Button) ? 14 : 14;
            }
        }
    }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
        internal Type Implementor { get; }
    }

    public static class DependencyService
    {
        private static readonly List<Type> Types = new List<Type>();
        private static readonly Dictionary<Type, object> Singletons = new Dictionary<Type, object>();
        private static readonly object Lock = new object();

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            lock (Lock)
            {
                var target = typeof(T);
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && Singletons.TryGetValue(target, out var single))
                    return (T)single;
                var implementor = Types.LastOrDefault(t => target.IsAssignableFrom(t));
                if (implementor == null)
                    return null;
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && Singletons.TryGetValue(implementor, out single))
                    return (T)(Singletons[target] = single);
                var instance = Activator.CreateInstance(implementor);
                if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                    Singletons[target] = Singletons[implementor] = instance;
                return (T)instance;
            }
        }

        public static void Register<T>() where T : class => Register(typeof(T));

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (Lock)
            {
                Register(typeof(TImpl));
                Singletons.Remove(typeof(T));
            }
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (Lock)
                Singletons[typeof(T)] = instance;
        }

        private static void Register(Type implementor)
        {
            lock (Lock)
                if (!Types.Contains(implementor))
                    Types.Add(implementor);
        }

        // Registers every [assembly: Dependency(typeof(X))] of the given assemblies (the platform's Forms.Init calls this).
        public static void Initialize(params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
                foreach (var attribute in assembly.GetCustomAttributes<DependencyAttribute>())
                    Register(attribute.Implementor);
        }
    }

    public static class MessagingCenter
    {
        private sealed class Subscription
        {
            public WeakReference Subscriber;
            public string Key;
            public object Source;
            public Action<object, object> Callback;
        }

        private static readonly List<Subscription> Subscriptions = new List<Subscription>();

        private static string Key<TSender, TArgs>(string message) => $"{message}|{typeof(TSender).FullName}|{typeof(TArgs).FullName}";
        private static string Key<TSender>(string message) => $"{message}|{typeof(TSender).FullName}";

        /// <summary>
        /// A null callback is not rejected here; Xamarin.Forms throws ArgumentNullException when
        /// subscribing, while this stub fails only when a matching message is sent.
        /// </summary>
        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class =>
            Add(subscriber, Key<TSender, TArgs>(message), source, (s, a) => { if (s is TSender sender) callback(sender, (TArgs)a); });

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class =>
            Add(subscriber, Key<TSender>(message), source, (s, a) => { if (s is TSender sender) callback(sender); });

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Send(Key<TSender, TArgs>(message), sender, args);
        public static void Send<TSender>(TSender sender, string message) where TSender : class => Send(Key<TSender>(message), sender, null);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class => Remove(subscriber, Key<TSender, TArgs>(message));
        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class => Remove(subscriber, Key<TSender>(message));

        private static void Add(object subscriber, string key, object source, Action<object, object> callback)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            lock (Subscriptions)
                Subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Key = key, Source = source, Callback = callback });
        }

        private static void Send(string key, object sender, object args)
        {
            List<Subscription> targets;
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => !s.Subscriber.IsAlive);
                targets = Subscriptions.Where(s => s.Key == key && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
            }
            foreach (var s in targets)
                if (s.Subscriber.IsAlive)
                    s.Callback(sender, args);
        }

        private static void Remove(object subscriber, string key)
        {
            lock (Subscriptions)
                Subscriptions.RemoveAll(s => s.Key == key && (!s.Subscriber.IsAlive || ReferenceEquals(s.Subscriber.Target, subscriber)));
        }
    }

    public class Command : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public Command(Action<object> execute) { _execute = execute ?? throw new ArgumentNullException(nameof(execute)); }
        public Command(Action execute) : this(o => execute()) { if (execute == null) throw new ArgumentNullException(nameof(execute)); }
        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute) { _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute)); }
        /// <summary>
        /// A null execute or canExecute is not rejected here, unlike Xamarin.Forms, which throws
        /// ArgumentNullException; the wrapping lambdas fail only when invoked.
        /// </summary>
        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute()) { }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;
        public void Execute(object parameter) => _execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        /// <summary>
        /// The parameter is cast straight to T, so a parameter of another type throws
        /// InvalidCastException; Xamarin.Forms' Command&lt;T&gt; checks the type first and then
        /// skips execution or returns false from CanExecute.
        /// </summary>
        public Command(Action<T> execute) : base(o => execute((T)o)) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute((T)o), o => canExecute((T)o)) { }
    }

    [ContentProperty(nameof(Value))]
    public class On
    {
        [TypeConverter(typeof(ListStringTypeConverter))]
        public IList<string> Platform { get; set; }
        public object Value { get; set; }
    }

    public class ListStringTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) =>
            value?.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
    }

    [ContentProperty(nameof(Platforms))]
    public class OnPlatform<T>
    {
        private T _default;

        public IList<On> Platforms { get; } = new List<On>();
        public T Default { get => _default; set { _default = value; HasDefault = true; } }
        internal bool HasDefault { get; private set; }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (var on in onPlatform.Platforms)
                if (on.Platform != null && on.Platform.Contains(Device.RuntimePlatform) && ValueConverter.TryConvert(on.Value, typeof(T), out var value))
                    return (T)value;
            return onPlatform.Default;
        }
    }

    public abstract class HandlerAttribute : Attribute
    {
        protected HandlerAttribute(Type handler, Type target) { HandlerType = handler; TargetType = target; }
        internal Type HandlerType { get; }
        internal Type TargetType { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute
    {
        public ExportImageSourceHandlerAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportEffectAttribute : Attribute
    {
        public ExportEffectAttribute(Type effectType, string uniqueName) { Type = effectType; Id = uniqueName; }
        internal Type Type { get; }
        internal string Id { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResolutionGroupNameAttribute : Attribute
    {
        public ResolutionGroupNameAttribute(string name) { ShortName = name; }
        internal string ShortName { get; }
    }
}

namespace Xamarin.Forms.Internals
{
    // What the platform's assemblies export: renderers and image handlers by element type, effects by "Group.Name", dependencies.
    public static class Registrar
    {
        public static Dictionary<string, Type> Effects { get; } = new Dictionary<string, Type>();
        public static Dictionary<Type, Type> Handlers { get; } = new Dictionary<Type, Type>();

        public static void RegisterAll(params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                foreach (var attribute in assembly.GetCustomAttributes().OfType<HandlerAttribute>())
                    Handlers[attribute.HandlerType] = attribute.TargetType;
                var group = assembly.GetCustomAttribute<ResolutionGroupNameAttribute>()?.ShortName ?? "Xamarin";
                foreach (var attribute in assembly.GetCustomAttributes<ExportEffectAttribute>())
                    Effects[group + "." + attribute.Id] = attribute.Type;
            }
            DependencyService.Initialize(assemblies);
        }

        public static Type GetHandlerType(Type elementType)
        {
            for (var t = elementType; t != null; t = t.BaseType)
                if (Handlers.TryGetValue(t, out var handler))
                    return handler;
            return null;
        }
    }
}
