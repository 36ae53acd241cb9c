// Stand-in for MvvmCross.Forms' page presenter: finds a view model's page, creates it and places it by its presentation attribute.
using System;
using MvvmCross.Forms.Presenters.Attributes;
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
}
