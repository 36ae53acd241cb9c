// Stand-in for Xamarin.Essentials' Browser, Launcher, Share, Email, Clipboard and FilePicker: nothing opens; what the app asked the phone to do is recorded for the device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	// The device's hook: what the app asked the phone to open, and the file pick it waits for.
	public static class PhoneActions
	{
		private static readonly object Gate = new object();
		private static readonly List<string> Requests = new List<string>();
		private static (string Title, TaskCompletionSource<FileResult> Done)? _pick;

		// Returns what the app asked the phone to do since the last call, oldest first, and forgets it.
		public static string[] TakeRequests()
		{
			lock (Gate)
			{
				var taken = Requests.ToArray();
				Requests.Clear();
				return taken;
			}
		}

		// The title of the file pick the app waits for ("" when it gave none), or null when none waits.
		public static string PendingPick
		{
			get
			{
				lock (Gate)
					return _pick?.Title;
			}
		}

		// Answers the waiting file pick with an existing file's path, or cancels it with null/empty; false when no pick waits or the file doesn't exist.
		public static bool AnswerPick(string path)
		{
			TaskCompletionSource<FileResult> done;
			lock (Gate)
			{
				if (_pick == null || (!string.IsNullOrEmpty(path) && !File.Exists(path)))
					return false;
				done = _pick.Value.Done;
				_pick = null;
			}
			done.SetResult(string.IsNullOrEmpty(path) ? null : new FileResult(Path.GetFullPath(path)));
			return true;
		}

		internal static void Record(string request)
		{
			lock (Gate)
				Requests.Add(request);
		}

		internal static Task<FileResult> Pick(string title)
		{
			lock (Gate)
			{
				_pick?.Done.TrySetResult(null);
				var done = new TaskCompletionSource<FileResult>(TaskCreationOptions.RunContinuationsAsynchronously);
				_pick = (title ?? string.Empty, done);
				Record("Pick a file: " + title);
				return done.Task;
			}
		}
	}

	public enum BrowserLaunchMode { SystemPreferred, External }

	public enum BrowserTitleMode { Default, Show, Hide }

	public class BrowserLaunchOptions
	{
		public BrowserLaunchMode LaunchMode { get; set; }
		public BrowserTitleMode TitleMode { get; set; }
		public Color? PreferredToolbarColor { get; set; }
		public Color? PreferredControlColor { get; set; }
	}

	public static class Browser
	{
		public static Task OpenAsync(string uri, BrowserLaunchOptions options = null) => OpenAsync(new Uri(uri), options);

		public static Task OpenAsync(Uri uri, BrowserLaunchOptions options = null)
		{
			PhoneActions.Record("Browser: " + uri.AbsoluteUri);
			return Task.CompletedTask;
		}
	}

	// The phone has a browser and a mail app.
	public static class Launcher
	{
		public static Task<bool> CanOpenAsync(string uri) => Task.FromResult(CanOpen(new Uri(uri)));

		public static Task OpenAsync(string uri)
		{
			if (!CanOpen(new Uri(uri)))
				throw new InvalidOperationException("No app on the phone opens " + uri);
			PhoneActions.Record("Launcher: " + uri);
			return Task.CompletedTask;
		}

		public static Task<bool> TryOpenAsync(Uri uri)
		{
			if (!CanOpen(uri))
				return Task.FromResult(false);
			PhoneActions.Record("Launcher: " + uri.AbsoluteUri);
			return Task.FromResult(true);
		}

		private static bool CanOpen(Uri uri) => uri.Scheme == "http" || uri.Scheme == "https" || uri.Scheme == "mailto";
	}

	public class ShareTextRequest
	{
		public string Title { get; set; }
		public string Subject { get; set; }
		public string Text { get; set; }
		public string Uri { get; set; }
	}

	public class ShareFile
	{
		public ShareFile(string fullPath) => FullPath = fullPath;

		public string FullPath { get; }
	}

	public class ShareFileRequest
	{
		public string Title { get; set; }
		public ShareFile File { get; set; }
		public Rectangle PresentationSourceBounds { get; set; }
	}

	public static class Share
	{
		public static Task RequestAsync(ShareTextRequest request)
		{
			PhoneActions.Record("Share text: " + string.Join(" | ", new[] { request.Title, request.Subject, request.Text, request.Uri }.Where(s => !string.IsNullOrEmpty(s))));
			return Task.CompletedTask;
		}

		public static Task RequestAsync(ShareFileRequest request)
		{
			PhoneActions.Record($"Share file: {request.Title} | {request.File?.FullPath}");
			return Task.CompletedTask;
		}
	}

	public class EmailMessage
	{
		public EmailMessage(string subject, string body, params string[] to)
		{
			Subject = subject;
			Body = body;
			To = new List<string>(to ?? Array.Empty<string>());
		}

		public string Subject { get; set; }
		public string Body { get; set; }
		public List<string> To { get; set; }
	}

	public static class Email
	{
		public static Task ComposeAsync(EmailMessage message)
		{
			PhoneActions.Record($"Email to {string.Join(", ", message.To)}: {message.Subject} | {message.Body}");
			return Task.CompletedTask;
		}
	}

	public static class Clipboard
	{
		public static Task SetTextAsync(string text)
		{
			PhoneActions.Record("Clipboard: " + text);
			return Task.CompletedTask;
		}
	}

	public class PickOptions
	{
		public string PickerTitle { get; set; }
	}

	public class FileResult
	{
		public FileResult(string fullPath) => FullPath = fullPath;

		public string FullPath { get; }
		public string FileName => Path.GetFileName(FullPath);

		public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
	}

	// The pick waits until the device answers it (PhoneActions.AnswerPick); null means the user cancelled.
	public static class FilePicker
	{
		public static Task<FileResult> PickAsync(PickOptions options = null) => PhoneActions.Pick(options?.PickerTitle);
	}
}
