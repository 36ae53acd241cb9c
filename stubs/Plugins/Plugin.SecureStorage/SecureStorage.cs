// Stand-in for Plugin.SecureStorage: the phone's secure store, a JSON file in the app's data folder (no keystore, no encryption).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;

namespace Plugin.SecureStorage
{
	public interface ISecureStorage
	{
		string GetValue(string key, string defaultValue = null);
		bool SetValue(string key, string value);
	}

	public static class CrossSecureStorage
	{
		private static readonly ISecureStorage Instance = new FileSecureStorage();

		public static bool IsSupported => true;

		public static ISecureStorage Current => Instance;

		private sealed class FileSecureStorage : ISecureStorage
		{
			private static string PathOf => Path.Combine(Application.Context.FilesDir.AbsolutePath, "securestorage.json");

			public string GetValue(string key, string defaultValue = null)
			{
				lock (this)
					return Load().TryGetValue(key, out var value) ? value : defaultValue;
			}

			public bool SetValue(string key, string value)
			{
				lock (this)
				{
					var values = Load();
					values[key] = value;
					File.WriteAllText(PathOf + ".tmp", JsonSerializer.Serialize(values));
					File.Move(PathOf + ".tmp", PathOf, true);
					return true;
				}
			}

			private static Dictionary<string, string> Load() =>
				File.Exists(PathOf) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PathOf)) : new Dictionary<string, string>();
		}
	}
}
