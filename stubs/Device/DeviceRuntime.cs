// The phone's side inside the app's load context: Android's main thread (the main looper), the launcher activity's life cycle,
// and the commands, each run on the main thread (a push on a thread of Firebase's) and followed by a wait until the app is quiet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.OS;
using Firebase.Messaging;
using Xamarin.Essentials;

namespace AndroidDevice
{
	public static class DeviceRuntime
	{
		private const string DefaultPackage = "com.zalvavex.eowcompanion";

		// Quiet: for this long the main looper has run nothing and no work of the thread pool has run (the loading page polls every 200 ms
		// from the thread pool); waits end after the timeout.
		private static readonly TimeSpan SettleTime = TimeSpan.FromMilliseconds(300);
		private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

		private static Assembly _head;
		private static Thread _thread;
		private static Looper _looper;
		private static Activity _activity;
		private static Exception _crash;
		private static List<string> _requests = new List<string>();
		// pool threads the host (e.g. a test runner) keeps busy before the app starts; their work is not the app's
		private static int _poolFloor;

		public static void Start(string dataDirectory)
		{
			var head = _head = AssemblyLoadContext.GetLoadContext(typeof(DeviceRuntime).Assembly).LoadFromAssemblyName(new AssemblyName("EoWCompanion.Droid"));
			var launcher = Types(head).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new InvalidOperationException("EoWCompanion.Droid has no [Activity(MainLauncher = true)].");
			var manifest = Path.Combine(Path.GetDirectoryName(head.Location), "AndroidManifest.xml");
			var root = File.Exists(manifest) ? XDocument.Load(manifest).Root : null;
			XNamespace android = "http://schemas.android.com/apk/res/android";
			var app = Application.UseDataDirectory(dataDirectory, root?.Attribute("package")?.Value ?? DefaultPackage);
			app.ApplicationLabel = root?.Element("application")?.Attribute(android + "label")?.Value ?? launcher.GetCustomAttribute<ActivityAttribute>().Label;
			app.VersionName = root?.Attribute(android + "versionName")?.Value ?? app.VersionName;
			app.VersionCode = root?.Attribute(android + "versionCode")?.Value ?? app.VersionCode;

			// a new process speaks the phone's language, not the one an earlier start chose
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
			_poolFloor = BusyPoolThreads();
			using (var ready = new ManualResetEventSlim())
			{
				_thread = new Thread(() =>
				{
					Looper.PrepareMainLooper();
					_looper = Looper.MyLooper();
					ready.Set();
					try
					{
						Looper.Loop();
					}
					catch (Exception e)
					{
						// Android ends the process on an uncaught exception; here only the main
						// thread ends, and every later command answers with this crash.
						_crash = e;
					}
				}) { Name = "main", IsBackground = true };
				_thread.Start();
				ready.Wait();
			}
			OnMain(() =>
			{
				_activity = (Activity)Activator.CreateInstance(launcher);
				_activity.PerformCreate(null);
				_activity.PerformStart();
				_activity.PerformResume();
				return null;
			});
			Settle();
		}

		public static string Run(string line)
		{
			line = line.Trim();
			var space = line.IndexOf(' ');
			var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
			var argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			if (command == "quit")
			{
				Quit();
				return "ok: the phone is off";
			}
			if (command == "screen")
				return Answer(null);
			if (command.Length == 0)
				return string.Empty;
			if (!Commands.Known(command))
				return "error: unknown command " + command + " (screen, tap TEXT, type NAME TEXT, toggle NAME, back, answer TEXT, menu, push TITLE TEXT, quit)";
			_requests = new List<string>();
			var result = command == "push" ? Push(argument) : OnMain(() => command == "back" ? Back() : Commands.Execute(command, argument));
			Settle();
			return Answer(result);
		}

		public static object Call(string typeName, string member, object[] args)
		{
			var type = Types(AssemblyLoadContext.GetLoadContext(typeof(DeviceRuntime).Assembly).Assemblies).FirstOrDefault(t => t.FullName == typeName)
				?? throw new ArgumentException("No type " + typeName + " in the app.");
			object result = null;
			Exception error = null;
			OnMain(() =>
			{
				try
				{
					var property = type.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
					var field = type.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
					if ((property != null || field != null) && args.Length == 0)
					{
						result = property != null ? property.GetValue(null) : field.GetValue(null);
						return null;
					}
					var method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
						.First(m => m.Name == member && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
					var values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue
						: args[i] is string s && p.ParameterType != typeof(string) && p.ParameterType != typeof(object)
							? p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, s) : Convert.ChangeType(s, p.ParameterType)
							: args[i]).ToArray();
					result = method.Invoke(null, values);
				}
				catch (Exception e)
				{
					error = e is TargetInvocationException t ? t.InnerException : e;
				}
				return null;
			});
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			Settle();
			return result;
		}

		public static void Quit()
		{
			if (_crash == null && _thread.IsAlive)
			{
				OnMain(() =>
				{
					if (!_activity.IsDestroyed)
						Close();
					// Android's main looper refuses to quit and throws; this one quits, and Quit
					// then waits up to Timeout for the main thread to end.
					_looper.Quit();
					return null;
				});
				_thread.Join(Timeout);
			}
		}

		// push TITLE TEXT: Google's push service delivers a data message (title, message) to the app's service for Firebase's
		// MESSAGING_EVENT, on a thread of its own as Firebase does.
		private static string Push(string argument)
		{
			var service = Types(_head).FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")));
			if (service == null)
				return "error: the app has no Firebase messaging service";
			var (title, text) = Commands.Split(argument);
			var message = new RemoteMessage(new Dictionary<string, string> { ["title"] = title, ["message"] = text });
			Task.Run(() => ((FirebaseMessagingService)Activator.CreateInstance(service)).OnMessageReceived(message)).Wait();
			return $"ok: pushed \"{title}\"";
		}

		// The app on top handles back; when it lets the activity finish, Android closes it.
		private static string Back()
		{
			if (_activity.IsDestroyed)
				return "error: the app is closed";
			_activity.OnBackPressed();
			if (!_activity.IsFinishing)
				return "ok: back";
			Close();
			return "ok: back closed the app";
		}

		private static void Close()
		{
			_activity.PerformPause();
			_activity.PerformStop();
			_activity.PerformDestroy();
		}

		// The result line of the command (none for screen), the screen, and what the app asked the phone to do meanwhile.
		private static string Answer(string result)
		{
			var screen = OnMain(() => _activity.IsDestroyed ? "the app is closed" : Screen.Describe());
			_requests.AddRange(PhoneActions.TakeRequests().Concat(Application.TakeRequests()));
			var lines = new List<string>();
			if (result != null)
				lines.Add(result);
			lines.Add(screen);
			lines.AddRange(_requests.Select(r => "phone: " + r));
			return string.Join("\n", lines.Where(l => l.Length > 0));
		}

		// Runs ACTION on the main thread and returns its result; a crash of the app (an exception on the main thread) is the answer then.
		private static string OnMain(Func<string> action)
		{
			if (_crash != null || !_thread.IsAlive)
				return Crashed();
			if (_looper.IsCurrentThread)
				return action();
			string result = null;
			using (var done = new ManualResetEventSlim())
			{
				new Handler(_looper).Post(() =>
				{
					try
					{
						result = action();
					}
					finally
					{
						done.Set();
					}
				});
				var end = DateTime.UtcNow + Timeout;
				while (!done.Wait(20))
				{
					if (!_thread.IsAlive)
						return Crashed();
					if (DateTime.UtcNow > end)
						return "error: the app did not answer within " + Timeout.TotalSeconds + " s (the main thread is blocked)";
				}
			}
			return result;
		}

		private static string Crashed() => _crash == null ? "the phone is off" : "crash: the app stopped: " + _crash;

		// Waits until the app is quiet (or it crashed, or the timeout passed). A main thread that only ticks is quiet too: a running clock
		// posts a short update about every 100 ms (in the last 100 looks, 10 ms apart: 8 runs or more, busy in 20 looks at most). A screen
		// with a running activity indicator is not quiet.
		private static void Settle()
		{
			var end = DateTime.UtcNow + Timeout;
			var poolWork = ThreadPool.CompletedWorkItemCount;
			var poolQuietSince = DateTime.UtcNow;
			var looks = new Queue<(bool Busy, bool Ran, int Pool)>();
			var lastIdle = TimeSpan.Zero;
			while (_crash == null && _thread.IsAlive && DateTime.UtcNow < end)
			{
				var idle = _looper.IdleTime;
				var pool = BusyPoolThreads();
				looks.Enqueue((idle == TimeSpan.Zero, idle < lastIdle, pool));
				lastIdle = idle;
				if (looks.Count > 100)
					looks.Dequeue();
				// pool threads busy in each of the last 100 looks run long work (the clock's loop), not work that ends
				var floor = looks.Count == 100 ? Math.Max(_poolFloor, looks.Min(l => l.Pool)) : _poolFloor;
				if (ThreadPool.PendingWorkItemCount > 0 || (ThreadPool.CompletedWorkItemCount != poolWork && pool > floor))
				{
					poolWork = ThreadPool.CompletedWorkItemCount;
					poolQuietSince = DateTime.UtcNow;
				}
				else if ((idle >= SettleTime || (idle > TimeSpan.Zero && looks.Count == 100 && looks.Count(l => l.Ran) >= 8 && looks.Count(l => l.Busy) <= 20))
					&& DateTime.UtcNow - poolQuietSince >= SettleTime)
				{
					// a running activity indicator on the screen (the loading page's) says the app is still at work
					if (OnMain(() => Screen.Nodes().Any(n => n.Element is Xamarin.Forms.ActivityIndicator { IsRunning: true }) ? "busy" : null) != "busy")
						return;
					poolQuietSince = DateTime.UtcNow;
				}
				Thread.Sleep(10);
			}
		}

		private static int BusyPoolThreads()
		{
			ThreadPool.GetMaxThreads(out var max, out _);
			ThreadPool.GetAvailableThreads(out var available, out _);
			return max - available;
		}

		private static IEnumerable<Type> Types(params Assembly[] assemblies) => Types((IEnumerable<Assembly>)assemblies);

		private static IEnumerable<Type> Types(IEnumerable<Assembly> assemblies)
		{
			foreach (var assembly in assemblies.ToList())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (var type in types)
					yield return type;
			}
		}
	}
}
