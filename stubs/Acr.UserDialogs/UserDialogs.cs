// Stand-in for Acr.UserDialogs: the dialogs the app opens stay open, readable by the device, until answered; callbacks and awaited results run on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;

namespace Acr.UserDialogs
{
	public interface IUserDialogs
	{
		IDisposable Alert(string message, string title = null, string okText = null);
		Task AlertAsync(string message, string title = null, string okText = null);
		IDisposable Confirm(ConfirmConfig config);
		Task<bool> ConfirmAsync(ConfirmConfig config);
		Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
		IDisposable ActionSheet(ActionSheetConfig config);
		IProgressDialog Progress(ProgressDialogConfig config);
	}

	public interface IProgressDialog : IDisposable
	{
		string Title { get; set; }
		int PercentComplete { get; set; }
		bool IsShowing { get; }
		void Show();
		void Hide();
	}

	public class ConfirmConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = "OK";
		public string CancelText { get; set; } = "Cancel";
		public Action<bool> OnAction { get; set; }
	}

	public class ActionSheetOption
	{
		public ActionSheetOption(string text, Action action = null, string icon = null)
		{
			Text = text;
			Action = action;
			ItemIcon = icon;
		}

		public string Text { get; set; }
		public Action Action { get; set; }
		public string ItemIcon { get; set; }
	}

	public class ActionSheetConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public IList<ActionSheetOption> Options { get; set; } = new List<ActionSheetOption>();
		public ActionSheetOption Cancel { get; set; }
		public ActionSheetOption Destructive { get; set; }

		public ActionSheetConfig Add(string text, Action action = null, string icon = null)
		{
			Options.Add(new ActionSheetOption(text, action, icon));
			return this;
		}

		public ActionSheetConfig SetCancel(string text = null, Action action = null)
		{
			Cancel = new ActionSheetOption(text ?? "Cancel", action);
			return this;
		}

		public ActionSheetConfig SetDestructive(string text = null, Action action = null)
		{
			Destructive = new ActionSheetOption(text ?? "Remove", action);
			return this;
		}
	}

	public class ProgressDialogConfig
	{
		public string Title { get; set; }
		public bool IsDeterministic { get; set; }
		public bool AutoShow { get; set; } = true;
		public string CancelText { get; set; }
		public Action OnCancel { get; set; }
	}

	// An open dialog as the device sees it: Kind is Alert, Confirm, ActionSheet or Progress; Choices are the buttons or options it can be answered with.
	public class OpenDialog : IDisposable
	{
		private readonly (string Text, Action Action)[] _choices;

		internal OpenDialog(string kind, string title, string message, IEnumerable<(string Text, Action Action)> choices)
		{
			Kind = kind;
			Title = title;
			Message = message;
			_choices = choices.Where(c => c.Text != null).ToArray();
		}

		public string Kind { get; }
		public string Title { get; set; }
		public string Message { get; }
		public IReadOnlyList<string> Choices => _choices.Select(c => c.Text).ToArray();
		public virtual int? Percent => null;

		internal (string Text, Action Action)? Find(string text) =>
			_choices.Cast<(string Text, Action Action)?>().FirstOrDefault(c => string.Equals(c.Value.Text.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));

		public void Dispose() => UserDialogs.Close(this);
	}

	public static class UserDialogs
	{
		private static readonly List<OpenDialog> Open = new List<OpenDialog>();

		public static IUserDialogs Instance { get; set; } = new DeviceUserDialogs();

		// For the device: the open dialogs, the top one last.
		public static OpenDialog[] OpenDialogs
		{
			get
			{
				lock (Open)
					return Open.ToArray();
			}
		}

		// For the device: answers the topmost open dialog that offers TEXT (a button, option or cancel text; case is ignored).
		// The dialog closes at once; its callback runs on the main thread. False when no open dialog offers TEXT.
		public static bool Answer(string text)
		{
			(string Text, Action Action)? choice = null;
			lock (Open)
			{
				for (var i = Open.Count - 1; i >= 0 && choice == null; i--)
				{
					choice = Open[i].Find(text);
					if (choice != null)
						Open.RemoveAt(i);
				}
			}
			if (choice == null)
				return false;
			if (choice.Value.Action != null)
				OnMainThread(choice.Value.Action);
			return true;
		}

		internal static OpenDialog Show(OpenDialog dialog)
		{
			lock (Open)
				if (!Open.Contains(dialog))
					Open.Add(dialog);
			return dialog;
		}

		internal static void Close(OpenDialog dialog)
		{
			lock (Open)
				Open.Remove(dialog);
		}

		internal static bool IsOpen(OpenDialog dialog)
		{
			lock (Open)
				return Open.Contains(dialog);
		}

		internal static void OnMainThread(Action action)
		{
			var main = Looper.MainLooper;
			if (main == null || main.IsCurrentThread || !new Handler(main).Post(action))
				action();
		}
	}

	internal sealed class DeviceUserDialogs : IUserDialogs
	{
		/// <summary>
		/// Nothing is drawn here, unlike the library's native Android alert: the dialog only joins
		/// the list that OpenDialogs reads, and stays there until Answer or Dispose removes it.
		/// This overload has no callback, so answering it only closes it.
		/// </summary>
		public IDisposable Alert(string message, string title = null, string okText = null) =>
			UserDialogs.Show(new OpenDialog("Alert", title, message, new[] { (okText ?? "OK", (Action)null) }));

		public Task AlertAsync(string message, string title = null, string okText = null)
		{
			var done = new TaskCompletionSource<bool>();
			UserDialogs.Show(new OpenDialog("Alert", title, message, new[] { (okText ?? "OK", (Action)(() => done.TrySetResult(true))) }));
			return done.Task;
		}

		public IDisposable Confirm(ConfirmConfig config) => ShowConfirm(config, null);

		public Task<bool> ConfirmAsync(ConfirmConfig config)
		{
			var done = new TaskCompletionSource<bool>();
			ShowConfirm(config, done);
			return done.Task;
		}

		public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null) =>
			ConfirmAsync(new ConfirmConfig { Message = message, Title = title, OkText = okText ?? "OK", CancelText = cancelText ?? "Cancel" });

		private static OpenDialog ShowConfirm(ConfirmConfig config, TaskCompletionSource<bool> done) =>
			UserDialogs.Show(new OpenDialog("Confirm", config.Title, config.Message, new[]
			{
				(config.OkText, (Action)(() => { config.OnAction?.Invoke(true); done?.TrySetResult(true); })),
				(config.CancelText, (Action)(() => { config.OnAction?.Invoke(false); done?.TrySetResult(false); }))
			}));

		/// <summary>
		/// No sheet is shown. The options, then the destructive option, then cancel become the
		/// choices the device may answer, and any of them with null text is dropped.
		/// </summary>
		public IDisposable ActionSheet(ActionSheetConfig config) =>
			UserDialogs.Show(new OpenDialog("ActionSheet", config.Title, config.Message,
				config.Options.Concat(new[] { config.Destructive, config.Cancel }).Where(o => o != null).Select(o => (o.Text, o.Action))));

		/// <summary>
		/// No native progress dialog appears. With AutoShow the dialog only joins the open list,
		/// and its Title and PercentComplete are kept for the device to read through Title and
		/// Percent.
		/// </summary>
		public IProgressDialog Progress(ProgressDialogConfig config)
		{
			var dialog = new ProgressDialog(config);
			if (config.AutoShow)
				dialog.Show();
			return dialog;
		}
	}

	internal sealed class ProgressDialog : OpenDialog, IProgressDialog
	{
		private readonly bool _deterministic;
		private int _percent;

		public ProgressDialog(ProgressDialogConfig config)
			: base("Progress", config.Title, null, new[] { (config.CancelText, config.OnCancel ?? (() => { })) }) => _deterministic = config.IsDeterministic;

		public int PercentComplete { get => _percent; set => _percent = Math.Clamp(value, 0, 100); }
		public override int? Percent => _deterministic ? _percent : (int?)null;
		public bool IsShowing => UserDialogs.IsOpen(this);

		public void Show() => UserDialogs.Show(this);

		public void Hide() => UserDialogs.Close(this);
	}
}
