// Stand-in for MvvmCross.Forms' setup: the platform-free Forms part of the start, and the main-thread dispatcher.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Forms.Presenters;
using MvvmCross.IoC;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MvvmCross.Forms.Core
{
	// The platform's setup derives from it. After Forms.Init, Initialize() makes the container with the core services,
	// registers the Forms page presenter (IMvxViewPresenter, IMvxFormsPagePresenter) and the main-thread dispatcher,
	// initializes the app, then creates the Forms application. The platform then shows FormsApplication and starts IMvxAppStart.
	public class MvxFormsSetup<TApplication, TFormsApplication> : MvxSetup
		where TApplication : class, IMvxApplication, new()
		where TFormsApplication : Application, new()
	{
		public TFormsApplication FormsApplication { get; private set; }

		public override void Initialize()
		{
			base.Initialize();
			FormsApplication = CreateFormsApplication();
		}

		protected virtual TFormsApplication CreateFormsApplication() => new TFormsApplication();

		protected override IMvxApplication CreateApp() => new TApplication();

		// Where the pages are: the app's and the Forms application's assemblies.
		protected virtual IEnumerable<System.Reflection.Assembly> GetViewAssemblies() => new[] { typeof(TApplication).Assembly, typeof(TFormsApplication).Assembly };

		protected override void InitializePlatformServices(IMvxIoCProvider ioc)
		{
			var presenter = new MvxFormsPagePresenter(GetViewAssemblies());
			ioc.RegisterSingleton<IMvxViewPresenter>(presenter);
			ioc.RegisterSingleton<IMvxFormsPagePresenter>(presenter);
			ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxFormsMainThreadDispatcher());
		}
	}

	// Runs on Xamarin.Essentials' main thread (the platform's UI thread).
	public class MvxFormsMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
	{
		public bool IsOnMainThread => MainThread.IsMainThread;

		/// <summary>
		/// An exception from ACTION faults the returned task in this stub, while MvvmCross's
		/// dispatcher catches and logs it by default.
		/// </summary>
		public Task ExecuteOnMainThreadAsync(Action action) => MainThread.InvokeOnMainThreadAsync(action);
	}
}
