// Stand-in for MvvmCross' application, app start, plugins, setup, MvvmCross.Base and the Json plugin.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;

namespace MvvmCross.ViewModels
{
	public interface IMvxApplication
	{
		void Initialize();
	}

	public abstract class MvxApplication : IMvxApplication
	{
		public virtual void Initialize()
		{
		}

		protected IEnumerable<Type> CreatableTypes() => CreatableTypes(GetType().Assembly);

		protected IEnumerable<Type> CreatableTypes(Assembly assembly) => assembly.CreatableTypes();

		protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.IoCProvider.RegisterSingleton(appStart);
	}

	public interface IMvxAppStart
	{
		bool IsStarted { get; }
		void Start(object hint = null);
		Task StartAsync(object hint = null);
	}

	public abstract class MvxAppStart : IMvxAppStart
	{
		protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
		{
			Application = application;
			NavigationService = navigationService;
		}

		protected IMvxApplication Application { get; }
		protected IMvxNavigationService NavigationService { get; }
		public bool IsStarted { get; private set; }

		// Fire and forget; a failure reaches the thread's synchronization context (the main looper) like any async void.
		public async void Start(object hint = null) => await StartAsync(hint);

		/// <summary>
		/// Each call navigates to the first view model again in this stub, while MvvmCross's app
		/// start does its work only on the first call.
		/// </summary>
		public async Task StartAsync(object hint = null)
		{
			IsStarted = true;
			await NavigateToFirstViewModel(hint);
		}

		protected abstract Task NavigateToFirstViewModel(object hint = null);
	}
}

namespace MvvmCross.Plugin
{
	public interface IMvxPlugin
	{
		void Load();
	}

	public interface IMvxPluginManager
	{
		void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new();
	}

	public class MvxPluginManager : IMvxPluginManager
	{
		private readonly HashSet<Type> _loaded = new HashSet<Type>();

		// Loads the plugin once; forceLoad loads it again.
		public void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new()
		{
			lock (_loaded)
				if (!_loaded.Add(typeof(TPlugin)) && !forceLoad)
					return;
			new TPlugin().Load();
		}
	}
}

namespace MvvmCross.Base
{
	// What the platform registers so that property changes, commands and main-thread messages reach the UI thread.
	public interface IMvxMainThreadAsyncDispatcher
	{
		bool IsOnMainThread { get; }
		Task ExecuteOnMainThreadAsync(Action action);
	}

	public static class MvxObjectExtensions
	{
		public static void DisposeIfDisposable(this object thing) => (thing as IDisposable)?.Dispose();
	}

	internal static class MvxMainThread
	{
		// Runs ACTION on the main thread when a dispatcher is registered and this isn't the main thread, else at once.
		public static Task Run(Action action)
		{
			if (MvxIoCProvider.Instance != null && MvxIoCProvider.Instance.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher) && dispatcher != null && !dispatcher.IsOnMainThread)
				return dispatcher.ExecuteOnMainThreadAsync(action);
			action();
			return Task.CompletedTask;
		}
	}
}

namespace MvvmCross.Core
{
	// The platform-free part of the start: a new container with the core services, then the app made and initialized.
	// The platform setup derives from it, registers its presenter and main-thread dispatcher, then starts IMvxAppStart.
	public abstract class MvxSetup
	{
		public IMvxApplication Application { get; private set; }

		public virtual void Initialize()
		{
			var ioc = MvxIoCProvider.Initialize();
			ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
			ioc.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager());
			ioc.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
			ioc.RegisterSingleton<IMvxNavigationService>(() => ioc.IoCConstruct<MvxNavigationService>());
			InitializePlatformServices(ioc);
			Application = CreateApp();
			ioc.RegisterSingleton(Application);
			Application.Initialize();
		}

		protected virtual void InitializePlatformServices(IMvxIoCProvider ioc)
		{
		}

		protected abstract IMvxApplication CreateApp();
	}
}

namespace MvvmCross.Plugin.Json
{
	public interface IMvxJsonConverter
	{
		string SerializeObject(object toSerialise);
		T DeserializeObject<T>(string inputText);
	}

	public class MvxJsonConverter : IMvxJsonConverter
	{
		public string SerializeObject(object toSerialise) => Newtonsoft.Json.JsonConvert.SerializeObject(toSerialise);

		public T DeserializeObject<T>(string inputText) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(inputText);
	}
}
