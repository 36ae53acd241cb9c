// Stand-in for Xamarin.Essentials.MainThread: runs work on the thread of Android's main looper.
using System;
using System.Threading.Tasks;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class MainThread
	{
		public static bool IsMainThread => Looper.MainLooper?.IsCurrentThread ?? false;

		// With no main looper running (nothing plays the phone), the action runs at once.
		public static void BeginInvokeOnMainThread(Action action)
		{
			if (IsMainThread || Looper.MainLooper == null || !new Handler(Looper.MainLooper).Post(action))
				action();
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
