// Stand-in for Android.App.Application, Android.Content.Context and Java.IO.File: the application context and its data folders.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	// An activity copies the application's context: the same folders, package, package manager, assets and services.
	public class Context : Java.Lang.Object
	{
		public const string NotificationService = "notification";

		public Java.IO.File FilesDir { get; internal set; }
		public Java.IO.File CacheDir { get; internal set; }
		public string PackageName { get; set; }

		// Set by the device from the app's manifest (Android reads them through the package manager).
		public string ApplicationLabel { get; set; }
		public string VersionName { get; set; } = "1.0";
		public string VersionCode { get; set; } = "1";

		public Context ApplicationContext => Android.App.Application.Context;
		public PackageManager PackageManager { get; internal set; }
		public ContentResolver ContentResolver { get; internal set; }
		public AssetManager Assets { get; internal set; }
		public Resources Resources { get; internal set; }
		internal Android.App.NotificationManager Notifications { get; set; }

		public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? Notifications : null;

		// Nothing opens: the phone records what was started (the device prints it).
		public void StartActivity(Intent intent) => Android.App.Application.Record("Intent: " + intent);

		internal void CopyFrom(Context app)
		{
			FilesDir = app.FilesDir;
			CacheDir = app.CacheDir;
			PackageName = app.PackageName;
			ApplicationLabel = app.ApplicationLabel;
			VersionName = app.VersionName;
			VersionCode = app.VersionCode;
			PackageManager = app.PackageManager;
			ContentResolver = app.ContentResolver;
			Assets = app.Assets;
			Resources = app.Resources;
			Notifications = app.Notifications;
		}
	}
}

namespace Android.App
{
	public class Application : Android.Content.Context
	{
		private static readonly object Gate = new object();
		private static Application _context;
		private static readonly List<string> Requests = new List<string>();

		// The application context; when the device has set up none, a new temporary data folder is used.
		public static Android.Content.Context Context
		{
			get
			{
				lock (Gate)
					return _context ?? UseDataDirectory(Path.Combine(Path.GetTempPath(), "eow-app-" + Guid.NewGuid().ToString("N")));
			}
		}

		// For the device: makes DIRECTORY the app's data folder (FilesDir; CacheDir is DIRECTORY/cache) and returns the new context.
		public static Application UseDataDirectory(string directory, string packageName = null)
		{
			var files = Directory.CreateDirectory(Path.GetFullPath(directory)).FullName;
			var cache = Directory.CreateDirectory(Path.Combine(files, "cache")).FullName;
			var app = new Application { FilesDir = new Java.IO.File(files), CacheDir = new Java.IO.File(cache), PackageName = packageName, Assets = new AssetManager(),
				Resources = new Resources(), ContentResolver = new Android.Content.ContentResolver(files), Notifications = new Android.App.NotificationManager() };
			app.PackageManager = new PackageManager(app);
			lock (Gate)
				return _context = app;
		}

		// For the device: what the app asked the phone's system to do (start an activity, enable a component) since the last call, and forgets it.
		public static string[] TakeRequests()
		{
			lock (Requests)
			{
				var taken = Requests.ToArray();
				Requests.Clear();
				return taken;
			}
		}

		internal static void Record(string request)
		{
			lock (Requests)
				Requests.Add(request);
		}
	}
}

namespace Java.IO
{
	public class File
	{
		public File(string path) => AbsolutePath = System.IO.Path.GetFullPath(path);

		public string AbsolutePath { get; }
	}
}
