// Stand-in for MvvmCross.Forms' page presenter: finds a view model's page, creates it and places it by its presentation attribute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
	public interface IMvxFormsPagePresenter : IMvxViewPresenter
	{
		// The shown pages from Application.MainPage down to the current one (flyout → its detail, NavigationPage → its current page,
		// TabbedPage → its current tab), then the same for each modal page, bottom to top.
		Page[] CurrentPageTree { get; }

		IMvxViewModelLoader ViewModelLoader { get; }

		// Creates the page of type VIEWTYPE with the request's view model (loaded if the request holds none), without placing it.
		Page CreatePage(Type viewType, MvxViewModelRequest request, MvxBasePresentationAttribute attribute);
	}

	// Places a page by its attribute (a page without one: flyout page → root, tabbed page → tabbed root, else content page):
	// modal → pushed modally; flyout Root → Application.MainPage (open modal pages close); Master → the flyout's Flyout;
	// Detail → pushed on the detail's NavigationPage, or a new detail when there is none, NoHistory or no wrapping;
	// tabbed Root → like a detail under a flyout, else the root; Tab → added to the current TabbedPage;
	// content page → pushed on the current NavigationPage, or the root when there is none or NoHistory.
	// WrapInNavigationPage puts the page in a new NavigationPage where it becomes a root, detail, master, tab or modal page.
	public class MvxFormsPagePresenter : IMvxFormsPagePresenter
	{
		private readonly List<Assembly> _viewAssemblies;
		private Dictionary<Type, Type> _pageTypes;

		// VIEWASSEMBLIES: where the pages are (the page of a view model derives from MvxContentPage<TViewModel>, MvxTabbedPage<TViewModel> or MvxMasterDetailPage<TViewModel>).
		public MvxFormsPagePresenter(IEnumerable<Assembly> viewAssemblies)
		{
			_viewAssemblies = viewAssemblies.Distinct().ToList();
		}

		public IMvxViewModelLoader ViewModelLoader => Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();

		private static Application App => Application.Current ?? throw new InvalidOperationException("There is no Xamarin.Forms Application to show pages in.");

		public Page[] CurrentPageTree => Application.Current == null
			? new Page[0]
			: new[] { Application.Current.MainPage }.Concat(Application.Current.ModalStack).SelectMany(Shown).ToArray();

		private static IEnumerable<Page> Shown(Page page)
		{
			while (page != null)
			{
				yield return page;
				page = page is FlyoutPage flyout ? flyout.Detail : page is NavigationPage navigation ? navigation.CurrentPage : (page as TabbedPage)?.CurrentPage;
			}
		}

		private FlyoutPage Flyout => CurrentPageTree.OfType<FlyoutPage>().FirstOrDefault();

		public async Task<bool> Show(MvxViewModelRequest request)
		{
			var pageType = PageTypeOf(request.ViewModelType) ?? throw new InvalidOperationException($"There is no page for {request.ViewModelType.FullName}.");
			var attribute = pageType.GetCustomAttribute<MvxBasePresentationAttribute>(true)
				?? (typeof(FlyoutPage).IsAssignableFrom(pageType) ? new MvxMasterDetailPagePresentationAttribute(MasterDetailPosition.Root, false)
				: typeof(TabbedPage).IsAssignableFrom(pageType) ? new MvxTabbedPagePresentationAttribute(TabbedPosition.Root)
				: new MvxContentPagePresentationAttribute());
			var page = CreatePage(pageType, request, attribute);
			switch (attribute)
			{
				case MvxModalPresentationAttribute _:
					await page.Navigation.PushModalAsync(Wrap(page, attribute));
					break;
				case MvxMasterDetailPagePresentationAttribute { Position: MasterDetailPosition.Root }:
					await SetRoot(Wrap(page, attribute));
					break;
				case MvxMasterDetailPagePresentationAttribute { Position: MasterDetailPosition.Master }:
					RequireFlyout().Flyout = Wrap(page, attribute);
					break;
				case MvxMasterDetailPagePresentationAttribute _:
					await ShowDetail(RequireFlyout(), page, attribute);
					break;
				case MvxTabbedPagePresentationAttribute { Position: TabbedPosition.Tab }:
					var tabbedPage = CurrentPageTree.OfType<TabbedPage>().LastOrDefault() ?? throw new InvalidOperationException($"There is no TabbedPage to add {pageType.Name} to.");
					tabbedPage.Children.Add(Wrap(page, attribute));
					break;
				case MvxTabbedPagePresentationAttribute _ when Flyout != null:
					await ShowDetail(Flyout, page, attribute);
					break;
				default:
					var navigationPage = CurrentPageTree.OfType<NavigationPage>().LastOrDefault();
					if (attribute is MvxTabbedPagePresentationAttribute || attribute.NoHistory || navigationPage == null)
						await SetRoot(Wrap(page, attribute));
					else
						await navigationPage.PushAsync(page);
					break;
			}
			return true;
		}

		// Closes the view model's page: popped or removed from its NavigationPage (the NavigationPage itself when it holds only this page),
		// removed from its TabbedPage, or popped when it is the top modal page. The root, master and detail pages stay.
		public async Task<bool> Close(IMvxViewModel viewModel)
		{
			var page = Application.Current?.LogicalChildren.OfType<Page>().SelectMany(WithPagesIn).FirstOrDefault(p => p is IMvxPage mvxPage && mvxPage.ViewModel == viewModel);
			return page != null && await Remove(page);
		}

		public Page CreatePage(Type viewType, MvxViewModelRequest request, MvxBasePresentationAttribute attribute)
		{
			Page page;
			try
			{
				page = (Page)Activator.CreateInstance(viewType);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Throw(e.InnerException);
				throw;
			}
			if (page is IMvxPage mvxPage)
			{
				mvxPage.ViewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance ?? ViewModelLoader.LoadViewModel(request, null);
				page.Appearing += (s, e) =>
				{
					mvxPage.ViewModel?.ViewAppearing();
					mvxPage.ViewModel?.ViewAppeared();
				};
				page.Disappearing += (s, e) =>
				{
					mvxPage.ViewModel?.ViewDisappearing();
					mvxPage.ViewModel?.ViewDisappeared();
				};
				mvxPage.ViewModel.ViewCreated();
			}
			return DestroyWhenRemoved(page);
		}

		private Type PageTypeOf(Type viewModelType)
		{
			_pageTypes ??= _viewAssemblies.SelectMany(a => a.GetTypes())
				.Where(t => !t.IsAbstract && typeof(Page).IsAssignableFrom(t))
				.Select(t => (Page: t, ViewModel: ViewModelTypeOf(t)))
				.Where(p => p.ViewModel != null)
				.GroupBy(p => p.ViewModel)
				.ToDictionary(g => g.Key, g => g.First().Page);
			for (var type = viewModelType; type != null; type = type.BaseType)
				if (_pageTypes.TryGetValue(type, out var pageType))
					return pageType;
			return null;
		}

		private static Type ViewModelTypeOf(Type pageType)
		{
			for (var type = pageType; type != null; type = type.BaseType)
				if (type.IsGenericType && new[] { typeof(MvxContentPage<>), typeof(MvxTabbedPage<>), typeof(MvxMasterDetailPage<>) }.Contains(type.GetGenericTypeDefinition()))
					return type.GetGenericArguments()[0];
			return null;
		}

		private static Page Wrap(Page page, MvxBasePresentationAttribute attribute) =>
			attribute.WrapInNavigationPage ? DestroyWhenRemoved(new NavigationPage(page)) : page;

		private FlyoutPage RequireFlyout() => Flyout ?? throw new InvalidOperationException("There is no flyout root page (MvxMasterDetailPage) for a master or detail page.");

		private static async Task ShowDetail(FlyoutPage flyout, Page page, MvxBasePresentationAttribute attribute)
		{
			if (attribute.WrapInNavigationPage && !attribute.NoHistory && flyout.Detail is NavigationPage navigationPage)
				await navigationPage.PushAsync(page);
			else
				flyout.Detail = Wrap(page, attribute);
		}

		private static async Task SetRoot(Page root)
		{
			App.MainPage = root;
			while (App.ModalStack.Count > 0)
				await root.Navigation.PopModalAsync();
		}

		private static async Task<bool> Remove(Page page)
		{
			switch (page.Parent)
			{
				case NavigationPage navigationPage when navigationPage.StackDepth > 1:
					if (navigationPage.CurrentPage == page)
						await navigationPage.PopAsync();
					else
						navigationPage.RemovePage(page);
					return true;
				case NavigationPage navigationPage:
					return await Remove(navigationPage);
				case TabbedPage tabbedPage:
					return tabbedPage.Children.Remove(page);
				case Application app when app.ModalStack.LastOrDefault() == page:
					await page.Navigation.PopModalAsync();
					return true;
				default:
					return false;
			}
		}

		// A page that leaves the tree (popped, removed, replaced) is gone: the view models of it and of the pages in it are destroyed.
		private static Page DestroyWhenRemoved(Page page)
		{
			void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				if (e.PropertyName != nameof(Element.Parent) || page.Parent != null)
					return;
				page.PropertyChanged -= OnPropertyChanged;
				foreach (var removed in WithPagesIn(page))
					(removed as IMvxPage)?.ViewModel?.ViewDestroy();
			}
			page.PropertyChanged += OnPropertyChanged;
			return page;
		}

		private static IEnumerable<Page> WithPagesIn(Page page) => new[] { page }.Concat(page.LogicalChildren.OfType<Page>().SelectMany(WithPagesIn));
	}
}
