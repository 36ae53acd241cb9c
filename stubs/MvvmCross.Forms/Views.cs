// Stand-in for MvvmCross.Forms' views: pages whose view model is their BindingContext.
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
	// A page the presenter hands a view model to; the presenter also passes the page's life cycle on to it.
	public interface IMvxPage
	{
		IMvxViewModel ViewModel { get; set; }
	}

	public class MvxContentPage : ContentPage, IMvxPage
	{
		public IMvxViewModel ViewModel
		{
			get => BindingContext as IMvxViewModel;
			set
			{
				BindingContext = value;
				OnViewModelSet();
			}
		}

		protected virtual void OnViewModelSet()
		{
		}
	}

	public class MvxContentPage<TViewModel> : MvxContentPage where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get => base.ViewModel as TViewModel;
			set => base.ViewModel = value;
		}
	}

	public class MvxTabbedPage : TabbedPage, IMvxPage
	{
		public IMvxViewModel ViewModel
		{
			get => BindingContext as IMvxViewModel;
			set
			{
				BindingContext = value;
				OnViewModelSet();
			}
		}

		protected virtual void OnViewModelSet()
		{
		}
	}

	public class MvxTabbedPage<TViewModel> : MvxTabbedPage where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get => base.ViewModel as TViewModel;
			set => base.ViewModel = value;
		}
	}

	// The flyout root: Flyout is the master page, Detail the detail page.
	public class MvxMasterDetailPage : FlyoutPage, IMvxPage
	{
		public IMvxViewModel ViewModel
		{
			get => BindingContext as IMvxViewModel;
			set
			{
				BindingContext = value;
				OnViewModelSet();
			}
		}

		protected virtual void OnViewModelSet()
		{
		}
	}

	public class MvxMasterDetailPage<TViewModel> : MvxMasterDetailPage where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get => base.ViewModel as TViewModel;
			set => base.ViewModel = value;
		}
	}
}
