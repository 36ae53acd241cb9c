// Stand-in for MvvmCross' navigation: the navigation service, its events, URI routes and the presenter it hands requests to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments
{
	public interface IMvxNavigateEventArgs
	{
		IMvxViewModel ViewModel { get; }
		bool Cancel { get; set; }
	}

	public class MvxNavigateEventArgs : EventArgs, IMvxNavigateEventArgs
	{
		public MvxNavigateEventArgs(IMvxViewModel viewModel) => ViewModel = viewModel;

		public IMvxViewModel ViewModel { get; }
		public bool Cancel { get; set; }
	}
}

namespace MvvmCross.Presenters
{
	// The platform's presenter (the Forms presenter registers itself as this): it shows the page of the request's
	// view model (an MvxViewModelInstanceRequest whose ViewModelInstance is set) and closes a view model's page. Both run on the main thread.
	public interface IMvxViewPresenter
	{
		Task<bool> Show(MvxViewModelRequest request);
		Task<bool> Close(IMvxViewModel viewModel);
	}
}

namespace MvvmCross.Navigation
{
	// A URI route: [assembly: MvxNavigation(typeof(SomeViewModel), @"^mvx://some/\?entry=(?<entry>.+)$")].
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class MvxNavigationAttribute : Attribute
	{
		public MvxNavigationAttribute(Type viewModelOrFacade, string urlRegex)
		{
			ViewModelOrFacade = viewModelOrFacade;
			UrlRegex = urlRegex;
		}

		public Type ViewModelOrFacade { get; }
		public string UrlRegex { get; }
	}

	public interface IMvxNavigationService
	{
		event EventHandler<IMvxNavigateEventArgs> WillNavigate;
		event EventHandler<IMvxNavigateEventArgs> DidNavigate;

		Task<bool> Navigate(string path);
		Task<bool> Navigate(Type viewModelType);
		Task<bool> Navigate(IMvxViewModel viewModel);
		Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
		Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
		Task<bool> Close(IMvxViewModel viewModel);
	}

	// A navigation makes and prepares the view model, raises WillNavigate (a cancel stops it), starts Initialize,
	// has the presenter show it on the main thread, then raises DidNavigate.
	public class MvxNavigationService : IMvxNavigationService
	{
		private List<(Regex Regex, Type ViewModel)> _routes;

		public event EventHandler<IMvxNavigateEventArgs> WillNavigate;
		public event EventHandler<IMvxNavigateEventArgs> DidNavigate;

		public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel => Navigate(typeof(TViewModel));

		public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter> =>
			Show(MvxViewModelLoader.Create(new MvxViewModelRequest(typeof(TViewModel)), vm => ((IMvxViewModel<TParameter>)vm).Prepare(param)));

		public Task<bool> Navigate(Type viewModelType) => Show(MvxViewModelLoader.Create(new MvxViewModelRequest(viewModelType), vm => { }));

		public Task<bool> Navigate(IMvxViewModel viewModel) => Show(viewModel);

		// The first route whose regex matches PATH; its named groups and the query string reach the view model (see MvxViewModelLoader).
		public Task<bool> Navigate(string path)
		{
			foreach (var (regex, viewModel) in Routes())
			{
				var match = regex.Match(path);
				if (!match.Success)
					continue;
				var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				var query = path.IndexOf('?');
				if (query >= 0)
					foreach (var pair in path.Substring(query + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
					{
						var parts = pair.Split('=', 2);
						values[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
					}
				foreach (var name in regex.GetGroupNames().Where(n => !int.TryParse(n, out _) && match.Groups[n].Success))
					values[name] = Uri.UnescapeDataString(match.Groups[name].Value);
				return Show(MvxViewModelLoader.Create(new MvxViewModelRequest(viewModel) { ParameterValues = values }, vm => { }));
			}
			Console.Error.WriteLine($"MvvmCross: no MvxNavigation route matches {path}");
			return Task.FromResult(false);
		}

		public Task<bool> Close(IMvxViewModel viewModel) => OnMainThread(() => Presenter.Close(viewModel));

		private async Task<bool> Show(IMvxViewModel viewModel)
		{
			var args = new MvxNavigateEventArgs(viewModel);
			WillNavigate?.Invoke(this, args);
			if (args.Cancel)
				return false;
			MvxViewModelLoader.Start(viewModel);
			var shown = await OnMainThread(() => Presenter.Show(new MvxViewModelInstanceRequest(viewModel)));
			DidNavigate?.Invoke(this, args);
			return shown;
		}

		private static IMvxViewPresenter Presenter =>
			Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter) ? presenter : throw new InvalidOperationException("No IMvxViewPresenter is registered.");

		private static async Task<bool> OnMainThread(Func<Task<bool>> action)
		{
			Task<bool> result = null;
			await MvxMainThread.Run(() => result = action());
			return await result;
		}

		private List<(Regex, Type)> Routes() => _routes ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => AssemblyLoadContext.GetLoadContext(a) == AssemblyLoadContext.GetLoadContext(GetType().Assembly))
			.SelectMany(a => a.GetCustomAttributes(typeof(MvxNavigationAttribute), false).Cast<MvxNavigationAttribute>())
			.Select(a => (new Regex(a.UrlRegex, RegexOptions.IgnoreCase), a.ViewModelOrFacade)).ToList();
	}
}
