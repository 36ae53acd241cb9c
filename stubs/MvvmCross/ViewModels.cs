// Stand-in for MvvmCross' view models: property change notification, the view model life cycle, requests and the view model loader.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels
{
	public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
		{
			var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
			return RaisePropertyChanged(((MemberExpression)body).Member.Name);
		}

		public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "") => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

		// Raised on the main thread when the platform registered a dispatcher and this is another thread; else at once.
		public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs) => MvxMainThread.Run(() => PropertyChanged?.Invoke(this, changedArgs));

		public Task RaiseAllPropertiesChanged() => RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));

		protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
				return false;
			storage = value;
			RaisePropertyChanged(propertyName);
			return true;
		}
	}

	public interface IMvxViewModel : INotifyPropertyChanged
	{
		Task InitializeTask { get; set; }
		void Prepare();
		Task Initialize();
		void ViewCreated();
		void ViewAppearing();
		void ViewAppeared();
		void ViewDisappearing();
		void ViewDisappeared();
		void ViewDestroy(bool viewFinishing = true);
	}

	public interface IMvxViewModel<TParameter> : IMvxViewModel
	{
		void Prepare(TParameter parameter);
	}

	public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
	{
		// The running or finished Initialize(), started by the loader.
		public Task InitializeTask { get; set; }

		public virtual void Prepare()
		{
		}

		public virtual Task Initialize() => Task.CompletedTask;

		public virtual void ViewCreated()
		{
		}

		public virtual void ViewAppearing()
		{
		}

		public virtual void ViewAppeared()
		{
		}

		public virtual void ViewDisappearing()
		{
		}

		public virtual void ViewDisappeared()
		{
		}

		public virtual void ViewDestroy(bool viewFinishing = true)
		{
		}
	}

	public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
	{
		public virtual void Prepare(TParameter parameter)
		{
		}
	}

	// A view model that returns a result when closed; nothing here navigates for a result.
	public abstract class MvxViewModel<TParameter, TResult> : MvxViewModel<TParameter>
	{
	}

	public class MvxViewModelRequest
	{
		public MvxViewModelRequest(Type viewModelType) => ViewModelType = viewModelType;

		public Type ViewModelType { get; set; }

		// Values of a URI navigation (regex groups and query string) for the view model's Init method.
		public IDictionary<string, string> ParameterValues { get; set; }
	}

	public class MvxViewModelInstanceRequest : MvxViewModelRequest
	{
		public MvxViewModelInstanceRequest(Type viewModelType) : base(viewModelType)
		{
		}

		public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : base(viewModelInstance.GetType()) => ViewModelInstance = viewModelInstance;

		public IMvxViewModel ViewModelInstance { get; set; }
	}

	public interface IMvxViewModelLoader
	{
		IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState, IMvxNavigateEventArgs navigationArgs = null);
		IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, object savedState, IMvxNavigateEventArgs navigationArgs = null);
	}

	// Makes (or takes the request's instance), prepares and starts initializing a view model.
	public class MvxViewModelLoader : IMvxViewModelLoader
	{
		public IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState, IMvxNavigateEventArgs navigationArgs = null) =>
			Start(Create(request, vm => { }));

		public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, object savedState, IMvxNavigateEventArgs navigationArgs = null) =>
			Start(Create(request, vm => (vm as IMvxViewModel<TParameter>)?.Prepare(param)));

		internal static IMvxViewModel Create(MvxViewModelRequest request, Action<IMvxViewModel> prepare)
		{
			if (request is MvxViewModelInstanceRequest { ViewModelInstance: not null } instanceRequest)
				return instanceRequest.ViewModelInstance;
			var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
			viewModel.Prepare();
			if (request.ParameterValues != null)
				CallInit(viewModel, request.ParameterValues);
			prepare(viewModel);
			return viewModel;
		}

		// Starts Initialize() once; a failure is written to the error output, as the task isn't awaited.
		internal static IMvxViewModel Start(IMvxViewModel viewModel)
		{
			if (viewModel.InitializeTask == null)
			{
				viewModel.InitializeTask = viewModel.Initialize();
				viewModel.InitializeTask.ContinueWith(t => Console.Error.WriteLine($"MvvmCross: {viewModel.GetType().Name}.Initialize failed: {t.Exception?.InnerException}"),
					TaskContinuationOptions.OnlyOnFaulted);
			}
			return viewModel;
		}

		// A URI navigation's values reach the public Init method by parameter name; without one, a view model that takes a string gets the only value.
		private static void CallInit(IMvxViewModel viewModel, IDictionary<string, string> values)
		{
			var init = viewModel.GetType().GetMethods().FirstOrDefault(m => m.Name == "Init" && !m.IsStatic);
			if (init != null)
			{
				var args = init.GetParameters().Select(p =>
				{
					var value = values.FirstOrDefault(v => string.Equals(v.Key, p.Name, StringComparison.OrdinalIgnoreCase)).Value;
					var type = Nullable.GetUnderlyingType(p.ParameterType) ?? p.ParameterType;
					if (value == null)
						return p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
					return type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
				}).ToArray();
				init.Invoke(viewModel, args);
			}
			else if (viewModel is IMvxViewModel<string> takesString && values.Count == 1)
				takesString.Prepare(values.Values.First());
		}
	}
}
