// Stand-in for Xamarin.Essentials.Preferences and VersionTracking: values kept in JSON files in the app's data folder, so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Xamarin.Essentials
{
	public static class Preferences
	{
		private static readonly object Gate = new object();
		private static readonly Dictionary<string, Dictionary<string, string>> Stores = new Dictionary<string, Dictionary<string, string>>();

		public static string Get(string key, string defaultValue) => Read(key, "preferences") ?? defaultValue;
		public static bool Get(string key, bool defaultValue) => bool.TryParse(Read(key, "preferences"), out var v) ? v : defaultValue;
		public static int Get(string key, int defaultValue) => int.TryParse(Read(key, "preferences"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
		public static float Get(string key, float defaultValue) => float.TryParse(Read(key, "preferences"), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

		public static void Set(string key, string value) => Write(key, value, "preferences");
		public static void Set(string key, bool value) => Write(key, value.ToString(), "preferences");
		public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture), "preferences");
		public static void Set(string key, float value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture), "preferences");

		internal static string Read(string key, string store)
		{
			lock (Gate)
				return Load(store).TryGetValue(key, out var value) ? value : null;
		}

		// As on Android, setting null removes the key. A write starts from the file: a run of the app that has quit may still
		// finish a late write of its own, which must not put back that run's older values.
		internal static void Write(string key, string value, string store)
		{
			lock (Gate)
			{
				Stores.Remove(PathOf(store));
				var values = Load(store);
				if (value == null)
					values.Remove(key);
				else
					values[key] = value;
				var path = PathOf(store);
				File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
				File.Move(path + ".tmp", path, true);
			}
		}

		private static string PathOf(string store) => Path.Combine(FileSystem.AppDataDirectory, store + ".json");

		private static Dictionary<string, string> Load(string store)
		{
			var path = PathOf(store);
			if (!Stores.TryGetValue(path, out var values))
				Stores[path] = values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			return values;
		}
	}

	public static class VersionTracking
	{
		private static bool _firstLaunchForCurrentVersion;

		/// <summary>
		/// Unlike Xamarin.Essentials, which records the launch the first time VersionTracking is
		/// used (Track only forces that), this stub gives false until Track has run.
		/// </summary>
		public static bool IsFirstLaunchForCurrentVersion => _firstLaunchForCurrentVersion;

		// Records this launch's version in the version history (kept beside the preferences).
		public static void Track()
		{
			var versions = (Preferences.Read("versions", "versiontracking") ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries).ToList();
			_firstLaunchForCurrentVersion = !versions.Contains(AppInfo.VersionString);
			if (_firstLaunchForCurrentVersion)
			{
				versions.Add(AppInfo.VersionString);
				Preferences.Write("versions", string.Join("|", versions), "versiontracking");
			}
		}
	}
}
