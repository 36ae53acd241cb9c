// Stand-in for Android's intents, component names, package manager, content resolver, assets, resources, Uri, Settings and the resource designer's runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Android.Util;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		NewTask = 0x10000000,
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(string action) => Action = action;

		public string Action { get; }
		public ActivityFlags Flags { get; private set; }
		public Android.Net.Uri Data { get; private set; }

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent SetData(Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public override string ToString() => Data == null ? Action : $"{Action} {Data}";
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(Context context, string className)
		{
			PackageName = context.PackageName;
			ClassName = className;
		}

		public string PackageName { get; }
		public string ClassName { get; }
	}

	// Android.Provider.Settings.Secure reads the device's ANDROID_ID here: 16 hex digits, fixed for the phone (its data folder).
	public class ContentResolver : Java.Lang.Object
	{
		internal ContentResolver(string dataFolder) =>
			AndroidId = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(dataFolder))).Substring(0, 16).ToLowerInvariant();

		internal string AndroidId { get; }
	}
}

namespace Android.Content.PM
{
	public enum ComponentEnabledState
	{
		Default = 0,
		Enabled = 1,
		Disabled = 2,
	}

	[Flags]
	public enum ComponentEnableOption
	{
		DontKillApp = 1,
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName { get; internal set; }
	}

	// The phone has the app installed from Google Play and nothing else; enabling a component (an icon's activity alias) is what the device shows.
	public class PackageManager : Java.Lang.Object
	{
		private readonly Context _app;

		internal PackageManager(Context app) => _app = app;

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}

		public string GetInstallerPackageName(string packageName) => packageName == _app.PackageName ? "com.android.vending" : throw new ArgumentException("Unknown package: " + packageName);

		public ApplicationInfo GetApplicationInfo(string packageName, int flags) =>
			packageName == _app.PackageName ? new ApplicationInfo { PackageName = packageName } : throw new NameNotFoundException(packageName);

		public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags)
		{
			if (newState == ComponentEnabledState.Enabled)
				Android.App.Application.Record("Component enabled: " + componentName.ClassName);
		}
	}
}

namespace Android.Content.Res
{
	// The app's assets: the head's Assets/ folder, copied beside the app's assemblies.
	public class AssetManager : Java.Lang.Object
	{
		private static string Root => Path.Combine(Path.GetDirectoryName(typeof(AssetManager).Assembly.Location), "Assets");

		public Stream Open(string fileName)
		{
			var path = Path.Combine(Root, fileName);
			if (!File.Exists(path))
				throw new Java.IO.FileNotFoundException(fileName);
			return File.OpenRead(path);
		}
	}

	// Resource ids by name ("package:type/entry"); a name gets its id when first asked for or used by a view, 0 means none.
	public class Resources : Java.Lang.Object
	{
		private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();

		// The phone's screen: 1080 x 2340 pixels at 2.75 pixels a unit.
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 2340, Density = 2.75f };

		public int GetIdentifier(string name, string defType, string defPackage)
		{
			lock (Ids)
				return Ids.TryGetValue(name, out var id) ? id : 0;
		}

		internal static int IdOf(string name)
		{
			lock (Ids)
				return Ids.TryGetValue(name, out var id) ? id : Ids[name] = 0x01020000 + Ids.Count;
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		private readonly string _text;

		private Uri(string text) => _text = text;

		public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment == null ? string.Empty : "#" + fragment));

		public static Uri Parse(string uriString) => new Uri(uriString);

		public override string ToString() => _text;
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(Android.Content.ContentResolver resolver, string name) => name == AndroidId ? resolver?.AndroidId : null;
		}
	}
}

namespace Android.Runtime
{
	// Marks the resource designer class; Xamarin.Android's build fills its ids. Here the ids are the constants as written.
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName) => FullName = fullName;

		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	public static class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}
}
