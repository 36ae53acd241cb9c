// Stand-in for Xamarin.Essentials' device facts: AppInfo, DeviceInfo, DeviceDisplay, FileSystem and Connectivity of the phone the device plays.
using System;
using System.Collections.Generic;
using Android.App;

namespace Xamarin.Essentials
{
	public static class AppInfo
	{
		public static string PackageName => Application.Context.PackageName;
		public static string Name => Application.Context.ApplicationLabel ?? Application.Context.PackageName;
		public static string VersionString => Application.Context.VersionName;
		public static string BuildString => Application.Context.VersionCode;
	}

	/// <summary>
	/// Only Android and iOS exist here and no other can be made, whereas Xamarin.Essentials also
	/// names macOS, tvOS, UWP, Unknown and more and has DevicePlatform.Create.
	/// </summary>
	public readonly struct DevicePlatform : IEquatable<DevicePlatform>
	{
		private readonly string _name;

		private DevicePlatform(string name) => _name = name;

		public static DevicePlatform Android { get; } = new DevicePlatform("Android");
		public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

		public bool Equals(DevicePlatform other) => _name == other._name;
		public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
		public override int GetHashCode() => _name?.GetHashCode() ?? 0;
		public override string ToString() => _name ?? string.Empty;
		public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
		public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
	}

	/// <summary>
	/// Only Phone and Tablet exist here, whereas Xamarin.Essentials also has Desktop, TV, Watch and
	/// Unknown and a Create method.
	/// </summary>
	public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
	{
		private readonly string _name;

		private DeviceIdiom(string name) => _name = name;

		public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
		public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");

		public bool Equals(DeviceIdiom other) => _name == other._name;
		public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
		public override int GetHashCode() => _name?.GetHashCode() ?? 0;
		public override string ToString() => _name ?? string.Empty;
		public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
		public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
	}

	// The device is an Android phone.
	public static class DeviceInfo
	{
		public static DevicePlatform Platform => DevicePlatform.Android;
		public static DeviceIdiom Idiom => DeviceIdiom.Phone;
	}

	/// <summary>
	/// Holds no orientation or rotation, unlike Xamarin.Essentials' DisplayInfo.
	/// </summary>
	public readonly struct DisplayInfo
	{
		public DisplayInfo(double width, double height, double density)
		{
			Width = width;
			Height = height;
			Density = density;
		}

		public double Width { get; }
		public double Height { get; }
		public double Density { get; }
	}

	// A 1080 x 2340 pixel phone screen, portrait.
	public static class DeviceDisplay
	{
		public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2340, 2.75);
	}

	public static class FileSystem
	{
		public static string AppDataDirectory => Application.Context.FilesDir.AbsolutePath;
		public static string CacheDirectory => Application.Context.CacheDir.AbsolutePath;
	}

	public enum NetworkAccess { None, Internet }

	public enum ConnectionProfile { Cellular, Ethernet, WiFi }

	public class ConnectivityChangedEventArgs : EventArgs
	{
		public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> profiles)
		{
			NetworkAccess = access;
			ConnectionProfiles = profiles;
		}

		public NetworkAccess NetworkAccess { get; }
		public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
	}

	// The phone is on Wi-Fi with internet access, and stays so: ConnectivityChanged is never raised.
	public static class Connectivity
	{
		public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
		public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
		public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
	}
}
