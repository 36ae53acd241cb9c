// Stand-in for Android.App.Application, Android.Content.Context and Java.IO.File: the application context and its data folders.
using System;
using System.IO;

namespace Android.Content
{
	public class Context
	{
		public Java.IO.File FilesDir { get; internal set; }
		public Java.IO.File CacheDir { get; internal set; }
		public string PackageName { get; set; }

		// Set by the device from the app's manifest (Android reads them through the package manager).
		public string ApplicationLabel { get; set; }
		public string VersionName { get; set; } = "1.0";
		public string VersionCode { get; set; } = "1";
	}
}

namespace Android.App
{
	public class Application : Android.Content.Context
	{
		private static readonly object Gate = new object();
		private static Application _context;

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
			lock (Gate)
				return _context = new Application { FilesDir = new Java.IO.File(files), CacheDir = new Java.IO.File(cache), PackageName = packageName };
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
