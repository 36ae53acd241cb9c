// Stand-in for Xamarin.Essentials.MainThread: runs work on the thread of Android's main looper.
using System;
using System.Threading.Tasks;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class MainThread
	{
		public static bool IsMainThread => Looper.MainLooper?.IsCurrentThread ?? false;

		// With no main looper (nothing plays the phone), the action runs at once; once the main looper has quit (the app is closed), it is dropped.
		public static void BeginInvokeOnMainThread(Action action)
		{
			if (IsMainThread || Looper.MainLooper == null)
				action();
			else
				new Handler(Looper.MainLooper).Post(action);
		}

		public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() => { action(); return true; });

		public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
		{
			var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			BeginInvokeOnMainThread(() =>
			{
				try { done.SetResult(func()); }
				catch (Exception ex) { done.SetException(ex); }
			});
			return done.Task;
		}

		public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => InvokeOnMainThreadAsync<Task>(funcTask).Unwrap();

		public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => InvokeOnMainThreadAsync<Task<T>>(funcTask).Unwrap();
	}
}
