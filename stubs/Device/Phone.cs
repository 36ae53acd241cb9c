// The phone as the device program and the tests drive it. Each start loads the app (the head, the core, the resources and the
// stand-ins) into a fresh load context, so the app's statics start anew as in a new process, and runs it there (DeviceRuntime);
// the two sides talk in plain text. The stand-in web server lives in this context across restarts, like a real server.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using WebServices;

namespace AndroidDevice
{
	public sealed class Phone : IDisposable
	{
		private static readonly object ServerGate = new object();
		private Type _runtime;

		private Phone(string dataDirectory) => DataDirectory = dataDirectory;

		// The app's data folder (Android's files folder); it survives a restart.
		public string DataDirectory { get; }

		// The stand-in web server the app talks to; null when the EOW_* variables pointed the app elsewhere before the first start.
		public static WebServer Server { get; private set; }

		// Starts the app on a phone whose data folder is DATADIRECTORY (default: a new temporary folder).
		public static Phone Start(string dataDirectory = null)
		{
			var phone = new Phone(Path.GetFullPath(dataDirectory ?? Path.Combine(Path.GetTempPath(), "eow-phone-" + Guid.NewGuid().ToString("N"))));
			phone.Boot();
			return phone;
		}

		// Runs a device command (screen, tap, type, toggle, back, answer, menu) and returns what the phone shows after it.
		public string Run(string command)
		{
			if (_runtime == null)
				throw new InvalidOperationException("The phone is off.");
			return (string)Invoke("Run", command);
		}

		public string Screen() => Run("screen");

		// The screen once it shows TEXT; a TimeoutException with the last screen when it doesn't within the time (default 30 s).
		public string WaitFor(string text, TimeSpan? timeout = null)
		{
			var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
			while (true)
			{
				var screen = Screen();
				if (screen.Contains(text))
					return screen;
				if (DateTime.UtcNow > end)
					throw new TimeoutException($"The screen did not show \"{text}\":\n{screen}");
				Thread.Sleep(100);
			}
		}

		// Closes the app as Android does when it ends the process (pause, stop, destroy).
		public void Quit()
		{
			// Android may end a process without calling onDestroy; here pause, stop and destroy
			// run unless the app is already closed or has crashed.
			if (_runtime != null)
				Invoke("Quit");
			_runtime = null;
		}

		// Quits and starts again with the same data folder: a new process, as far as the app can tell.
		public void Restart()
		{
			Quit();
			Boot();
		}

		// For tests: calls the static method or property MEMBER of TYPENAME inside the running app, on its main thread
		// (string arguments are converted to the parameters' types), e.g. Call("Plugin.InAppBilling.CrossInAppBilling", "SetPurchaseForTests", id).
		public object Call(string typeName, string member, params object[] args) => Invoke("Call", typeName, member, args);

		public void Dispose() => Quit();

		private void Boot()
		{
			lock (ServerGate)
			{
				if (Server == null && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("EOW_WEB_API_URL")))
				{
					Server = new WebServer().Start();
					foreach (var variable in Server.EnvironmentVariables)
						Environment.SetEnvironmentVariable(variable.Key, variable.Value);
				}
			}
			Directory.CreateDirectory(DataDirectory);
			Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", DataDirectory);
			var context = new AppLoadContext(Path.GetDirectoryName(typeof(Phone).Assembly.Location));
			_runtime = context.LoadFromAssemblyName(typeof(Phone).Assembly.GetName()).GetType(typeof(DeviceRuntime).FullName, true);
			Invoke("Start", DataDirectory);
		}

		private object Invoke(string method, params object[] args)
		{
			try
			{
				return _runtime.GetMethod(method).Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// The app's assemblies come from the device's folder, each start anew; the runtime's own from the default context.
		private sealed class AppLoadContext : AssemblyLoadContext
		{
			private readonly string _folder;

			public AppLoadContext(string folder) : base("app " + Guid.NewGuid().ToString("N")) => _folder = folder;

			protected override Assembly Load(AssemblyName name)
			{
				var path = Path.Combine(_folder, name.Name + ".dll");
				return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
			}
		}
	}
}
