// Stand-in for MvvmCross' commands: MvxCommand, MvxAsyncCommand and their typed forms.
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Base;

namespace MvvmCross.Commands
{
	public abstract class MvxCommandBase
	{
		public event EventHandler CanExecuteChanged;

		// Raised on the main thread when the platform registered a dispatcher.
		public void RaiseCanExecuteChanged() => MvxMainThread.Run(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));

		// A command parameter as the typed command takes it: as it is, converted from text or a number, or the default for none.
		protected static T ToParameter<T>(object parameter)
		{
			if (parameter is T typed)
				return typed;
			if (parameter == null)
				return default;
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)(type.IsEnum ? Enum.Parse(type, parameter.ToString(), true) : Convert.ChangeType(parameter, type, CultureInfo.InvariantCulture));
		}
	}

	public class MvxCommand : MvxCommandBase, ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public MvxCommand(Action execute, Func<bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public bool CanExecute(object parameter = null) => _canExecute?.Invoke() ?? true;

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
				_execute();
		}

		public void Execute() => Execute(null);
	}

	public class MvxCommand<T> : MvxCommandBase, ICommand
	{
		private readonly Action<T> _execute;
		private readonly Func<T, bool> _canExecute;

		public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public bool CanExecute(object parameter = null) => _canExecute?.Invoke(ToParameter<T>(parameter)) ?? true;

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
				_execute(ToParameter<T>(parameter));
		}

		public void Execute() => Execute(null);
	}

	// Runs one execution at a time unless allowConcurrentExecutions: CanExecute is false while it runs.
	public abstract class MvxAsyncCommandBase : MvxCommandBase, ICommand
	{
		private readonly bool _allowConcurrentExecutions;
		private int _running;

		protected MvxAsyncCommandBase(bool allowConcurrentExecutions) => _allowConcurrentExecutions = allowConcurrentExecutions;

		public bool IsRunning => _running > 0;

		public bool CanExecute(object parameter = null) => (_allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);

		// Fire and forget, as a button does; an exception goes to the thread's synchronization context like any async void.
		public async void Execute(object parameter) => await ExecuteAsync(parameter);

		public void Execute() => Execute(null);

		/// <summary>
		/// No cancellation token and no Cancel method exist here; in MvvmCross an async command can
		/// take a delegate that gets a CancellationToken, and it can be cancelled while it runs.
		/// </summary>
		public async Task ExecuteAsync(object parameter = null)
		{
			if (!CanExecute(parameter))
				return;
			if (_running++ == 0 && !_allowConcurrentExecutions)
				RaiseCanExecuteChanged();
			try
			{
				await ExecuteImpl(parameter);
			}
			finally
			{
				if (--_running == 0 && !_allowConcurrentExecutions)
					RaiseCanExecuteChanged();
			}
		}

		protected abstract bool CanExecuteImpl(object parameter);

		protected abstract Task ExecuteImpl(object parameter);
	}

	public class MvxAsyncCommand : MvxAsyncCommandBase
	{
		private readonly Func<Task> _execute;
		private readonly Func<bool> _canExecute;

		public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false) : base(allowConcurrentExecutions)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		protected override bool CanExecuteImpl(object parameter) => _canExecute?.Invoke() ?? true;

		protected override Task ExecuteImpl(object parameter) => _execute();
	}

	public class MvxAsyncCommand<T> : MvxAsyncCommandBase
	{
		private readonly Func<T, Task> _execute;
		private readonly Func<T, bool> _canExecute;

		public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false) : base(allowConcurrentExecutions)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		protected override bool CanExecuteImpl(object parameter) => _canExecute?.Invoke(ToParameter<T>(parameter)) ?? true;

		protected override Task ExecuteImpl(object parameter) => _execute(ToParameter<T>(parameter));
	}
}
