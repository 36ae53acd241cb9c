// Stand-in for Xamarin.Forms' Android platform: Forms.Init, the activity that shows the Forms application, and the frames in
// which shown pages get the screen's size and their elements their renderers and effects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }
		public static Context Context { get; private set; }

		// The main thread is the looper's (once it has quit, posts to it are dropped); Device.OpenUri starts a view intent; every export and dependency of the app's assemblies is registered.
		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			Device.RuntimePlatform = Device.Android;
			var main = Looper.MainLooper;
			Device.MainThreadInvoker = action => new Handler(main).Post(action);
			Device.IsInvokeRequiredHook = () => !main.IsCurrentThread;
			Device.OpenUriHook = uri => activity.StartActivity(new Intent(Intent.ActionView).SetData(global::Android.Net.Uri.Parse(uri.AbsoluteUri)));
			Registrar.RegisterAll(AppAssemblies(activity.GetType().Assembly).ToArray());
			IsInitialized = true;
		}

		// The activity's assembly and those it references, as far as they lie beside it (the app's, not the runtime's).
		private static List<Assembly> AppAssemblies(Assembly root)
		{
			var folder = Path.GetDirectoryName(root.Location);
			var context = AssemblyLoadContext.GetLoadContext(root);
			var found = new List<Assembly> { root };
			for (var i = 0; i < found.Count; i++)
				foreach (var name in found[i].GetReferencedAssemblies())
					if (File.Exists(Path.Combine(folder, name.Name + ".dll")) && found.All(a => a.GetName().Name != name.Name))
						found.Add(context.LoadFromAssemblyName(name));
			return found;
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : Activity
	{
		private Application _application;
		private bool _started, _paused;

		// Shows the application: its top page appears, and from the next frame on shown pages are sized and rendered.
		protected void LoadApplication(Application application)
		{
			_application = application ?? throw new ArgumentNullException(nameof(application));
			Application.Current = application;
			Looper.MyLooper().Queue.AddIdleHandler(new Platform.Frame(this, application));
			application.SendShown();
		}

		protected override void OnStart()
		{
			base.OnStart();
			if (_application != null && !_started)
			{
				_started = true;
				_application.SendStart();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			if (_paused)
			{
				_paused = false;
				_application?.SendResume();
			}
		}

		protected override void OnPause()
		{
			_paused = true;
			_application?.SendSleep();
			base.OnPause();
		}

		// An open flyout menu closes; else the top page (modal, else the main page) handles back; when it doesn't, the activity finishes.
		public override void OnBackPressed()
		{
			var top = _application?.ModalStack.LastOrDefault() ?? _application?.MainPage;
			if (top is FlyoutPage flyout && flyout.IsPresented)
				flyout.IsPresented = false;
			else if (top == null || !top.SendBackButtonPressed())
				base.OnBackPressed();
		}
	}

	public static class Platform
	{
		private static readonly ConditionalWeakTable<Element, object> Renderers = new ConditionalWeakTable<Element, object>();

		public static IVisualElementRenderer GetRenderer(VisualElement element) => Renderers.TryGetValue(element, out var renderer) ? renderer as IVisualElementRenderer : null;

		// A frame, drawn whenever the main thread has nothing left to do: the main page and modal pages get the screen's size,
		// a list on a shown page makes its rows, each element of a shown page gets the renderer exported for its type (OnElementChanged), and its effects are attached.
		internal sealed class Frame : MessageQueue.IIdleHandler
		{
			private readonly Activity _activity;
			private readonly Application _application;

			public Frame(Activity activity, Application application)
			{
				_activity = activity;
				_application = application;
			}

			public bool QueueIdle()
			{
				if (_activity.IsDestroyed)
					return false;
				var metrics = _activity.Resources.DisplayMetrics;
				foreach (var page in new[] { _application.MainPage }.Concat(_application.ModalStack).Where(p => p != null))
				{
					if (page.Width < 0)
						page.Layout(new Rectangle(0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density));
					Render(page);
				}
				return true;
			}

			private void Render(Element element)
			{
				if (element is Page page && !page.HasAppeared)
					return;
				(element as ListView)?.SendLaidOut();
				if (!Renderers.TryGetValue(element, out _))
					CreateRenderer(element);
				foreach (var effect in element.Effects.Where(e => !e.IsAttached).ToList())
				{
					if (((effect as RoutingEffect)?.Inner ?? effect) is PlatformEffect platformEffect)
						platformEffect.Control = NativeView(element);
					effect.SendAttached();
				}
				foreach (var child in element.LogicalChildren.ToList())
					Render(child);
			}

			// An element with effects and no exported renderer gets the stock one (a label's shows its text on a text view).
			private void CreateRenderer(Element element)
			{
				var type = Registrar.GetHandlerType(element.GetType()) ?? (element.Effects.Count == 0 ? null : element is Label ? typeof(LabelRenderer) : element is View ? typeof(DefaultRenderer) : null);
				if (type == null)
					return;
				if (element is VisualElement visual && typeof(IVisualElementRenderer).IsAssignableFrom(type))
				{
					var renderer = (IVisualElementRenderer)Create(type);
					Renderers.AddOrUpdate(element, renderer);
					renderer.SetElement(visual);
				}
				else if (element is Cell cell && typeof(CellRenderer).IsAssignableFrom(type))
				{
					var renderer = (CellRenderer)Create(type);
					Renderers.AddOrUpdate(element, renderer);
					renderer.GetCell(cell, null, null, _activity);
				}
			}

			// The native view effects attach to: the renderer's control (its first child), else the renderer's own view.
			private static AView NativeView(Element element)
			{
				var view = element is VisualElement visual ? GetRenderer(visual)?.View : null;
				return (view as ViewGroup)?.GetChildAt(0) ?? view;
			}

			private object Create(Type type) =>
				type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, _activity) : Activator.CreateInstance(type);
		}
	}
}
