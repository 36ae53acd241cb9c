// Stand-in for MvvmCross' IoC: Mvx.IoCProvider, a container with singletons, lazy singletons, types and constructor injection, and the CreatableTypes registration.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
	public static class Mvx
	{
		// The app's container; MvxIoCProvider.Initialize() makes a new one, and the first use makes one if nothing did.
		public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance ?? MvxIoCProvider.Initialize();
	}
}

namespace MvvmCross.IoC
{
	public interface IMvxIoCProvider
	{
		bool CanResolve<T>() where T : class;
		bool CanResolve(Type type);
		T Resolve<T>() where T : class;
		object Resolve(Type type);
		bool TryResolve<T>(out T resolved) where T : class;
		bool TryResolve(Type type, out object resolved);
		void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
		void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
		void RegisterSingleton(Type type, object theObject);
		void RegisterSingleton(Type type, Func<object> theConstructor);
		void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
		void RegisterType(Type from, Type to);
		TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
		T IoCConstruct<T>() where T : class;
		object IoCConstruct(Type type);
	}

	public class MvxIoCProvider : IMvxIoCProvider
	{
		private readonly object _gate = new object();
		private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

		internal static MvxIoCProvider Instance { get; private set; }

		// Makes a new, empty container the app's one (each start of the app gets its own).
		public static MvxIoCProvider Initialize() => Instance = new MvxIoCProvider();

		public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

		public bool CanResolve(Type type)
		{
			lock (_gate)
				return _resolvers.ContainsKey(type);
		}

		public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

		/// <summary>
		/// Resolve here throws InvalidOperationException for a type with nothing registered, and
		/// IoCConstruct throws it when no constructor fits; in MvvmCross both failures throw
		/// MvxIoCResolveException.
		/// </summary>
		public object Resolve(Type type) =>
			TryResolve(type, out var resolved) ? resolved : throw new InvalidOperationException($"Failed to resolve type {type.FullName}: nothing is registered for it.");

		public bool TryResolve<T>(out T resolved) where T : class
		{
			var found = TryResolve(typeof(T), out var value);
			resolved = (T)value;
			return found;
		}

		public bool TryResolve(Type type, out object resolved)
		{
			Func<object> resolver;
			lock (_gate)
				_resolvers.TryGetValue(type, out resolver);
			resolved = resolver?.Invoke();
			return resolver != null;
		}

		public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => RegisterSingleton(typeof(TInterface), theObject);

		public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class => RegisterSingleton(typeof(TInterface), () => theConstructor());

		public void RegisterSingleton(Type type, object theObject) => Register(type, () => theObject);

		// A lazy singleton: made on its first resolve, once.
		public void RegisterSingleton(Type type, Func<object> theConstructor)
		{
			var lazy = new Lazy<object>(theConstructor);
			Register(type, () => lazy.Value);
		}

		public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));

		public void RegisterType(Type from, Type to) => Register(from, () => IoCConstruct(to));

		public TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
		{
			var instance = IoCConstruct<TType>();
			RegisterSingleton<TInterface>(instance);
			return instance;
		}

		public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

		// Constructor injection: the public constructor with the most parameters that can all be resolved.
		public object IoCConstruct(Type type)
		{
			var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).ToArray();
			var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)));
			if (constructor == null)
			{
				var missing = constructors.SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).Where(t => !CanResolve(t)).Distinct();
				throw new InvalidOperationException($"Failed to construct {type.FullName}: no public constructor whose parameters are all registered (missing: {string.Join(", ", missing.Select(t => t.Name))}).");
			}
			try
			{
				return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
			}
			catch (TargetInvocationException ex) when (ex.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}

		private void Register(Type type, Func<object> resolver)
		{
			lock (_gate)
				_resolvers[type] = resolver;
		}
	}

	// One implementation type and the service types it is registered as.
	public class MvxTypeMapping
	{
		public MvxTypeMapping(Type implementationType, IEnumerable<Type> serviceTypes)
		{
			ImplementationType = implementationType;
			ServiceTypes = serviceTypes.ToArray();
		}

		public Type ImplementationType { get; }
		public Type[] ServiceTypes { get; }
	}

	public static class MvxTypeExtensions
	{
		// The concrete classes of the assembly that have a public constructor.
		public static IEnumerable<Type> CreatableTypes(this Assembly assembly) =>
			assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructors().Length > 0);

		public static IEnumerable<Type> Inherits<TBase>(this IEnumerable<Type> types) => types.Where(t => typeof(TBase).IsAssignableFrom(t));

		public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string postfix) => types.Where(t => t.Name.EndsWith(postfix, StringComparison.Ordinal));

		public static IEnumerable<MvxTypeMapping> AsInterfaces(this IEnumerable<Type> types) => types.Select(t => new MvxTypeMapping(t, t.GetInterfaces()));

		// Each implementation is made once, on the first resolve of any of its service types.
		public static void RegisterAsLazySingleton(this IEnumerable<MvxTypeMapping> mappings)
		{
			foreach (var mapping in mappings)
			{
				var implementation = mapping.ImplementationType;
				var lazy = new Lazy<object>(() => Mvx.IoCProvider.IoCConstruct(implementation));
				foreach (var serviceType in mapping.ServiceTypes)
					Mvx.IoCProvider.RegisterSingleton(serviceType, () => lazy.Value);
			}
		}
	}
}
