// Stand-in for Android.App.Activity and what comes with it: its attribute, life cycle, window, saved state, notifications and the OS version;
// services with their attribute and intent filter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	// [Activity(MainLauncher = true)] marks the activity the launcher starts.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Label { get; set; }
	}

	// The device plays Android's part: PerformCreate, PerformStart, PerformResume ... call the life cycle in Android's order.
	public class Activity : Context
	{
		public Activity()
		{
			CopyFrom(Application.Context);
			Window = new Window();
		}

		public Window Window { get; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		// The system back button; by default the activity finishes.
		public virtual void OnBackPressed() => Finish();

		public virtual void Finish() => IsFinishing = true;

		public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
		public void PerformStart() => OnStart();
		public void PerformResume() => OnResume();
		public void PerformPause() => OnPause();
		public void PerformStop() => OnStop();

		public void PerformDestroy()
		{
			IsDestroyed = true;
			OnDestroy();
		}
	}

	// [Service] declares a service; [IntentFilter] the actions the system starts it for (the device finds a service by them).
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) => Actions = actions;

		public string[] Actions { get; }
	}

	// A service runs in the application's context.
	public class Service : Context
	{
		public Service() => CopyFrom(Application.Context);
	}

	public enum NotificationImportance
	{
		Default = 3,
	}

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel(string id, string name, NotificationImportance importance)
		{
			Id = id;
			Name = name;
			Importance = importance;
		}

		public string Id { get; }
		public string Name { get; }
		public NotificationImportance Importance { get; }
		public string Description { get; set; }
	}

	public class NotificationManager : Java.Lang.Object
	{
		private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

		public IList<NotificationChannel> NotificationChannels
		{
			get
			{
				lock (_channels)
					return new List<NotificationChannel>(_channels.Values);
			}
		}

		// Creating a channel that exists again keeps it (Android updates only its name and description).
		public void CreateNotificationChannel(NotificationChannel channel)
		{
			lock (_channels)
				_channels[channel.Id] = channel;
		}
	}
}

namespace Android.OS
{
	// An activity's saved state; the device starts activities fresh (null).
	public sealed class Bundle : Java.Lang.Object
	{
	}

	public enum BuildVersionCodes
	{
		Kitkat = 19,
		R = 30,
	}

	// The phone runs Android 11.
	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
			public static string Release => "11";
		}
	}
}

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 0x80,
	}

	public class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
	}
}
