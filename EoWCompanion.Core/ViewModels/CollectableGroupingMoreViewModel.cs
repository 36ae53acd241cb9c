/*
 * Extends the collectable grouping view model so that, once its view appears, it watches the
 * tabbed page at position 2 of the presenter's page tree. When another tab becomes current, it
 * stops watching, drops the tabbed page's last child and appends a newly created
 * CollectableMoreTabPage bound to a freshly loaded CollectableMoreTabViewModel, keeping the tab
 * count unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Settings;
using MvvmCross.Forms.Presenters;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class CollectableGroupingMoreViewModel : CollectableGroupingViewModel
    {
        private readonly IMvxFormsPagePresenter _formsPagePresenter;

        public CollectableGroupingMoreViewModel(IMvxFormsPagePresenter formsPagePresenter, IUserDialogs userDialogs, IAppSettings appSettings, IMvxNavigationService navigationService)
            : base(userDialogs, appSettings, navigationService)
        {
            _formsPagePresenter = formsPagePresenter;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (_formsPagePresenter.CurrentPageTree[2] is TabbedPage currentTabbedPage)
            {
                // Removing before adding keeps repeated appearances from attaching the handler
                // more than once.
                currentTabbedPage.CurrentPageChanged -= OnTabbedPageCurrentPageChanged;
                currentTabbedPage.CurrentPageChanged += OnTabbedPageCurrentPageChanged;
            }
        }

        private void OnTabbedPageCurrentPageChanged(object sender, System.EventArgs e)
        {
            if (_formsPagePresenter.CurrentPageTree[2] is TabbedPage currentTabbedPage)
            {
                // Reacts only when the newly current tab is a content page bound to a different
                // view model; the handler unhooks first so the swap happens once per appearance.
                if (currentTabbedPage.CurrentPage is MvvmCross.Forms.Views.MvxContentPage contentPage &&
                    contentPage.ViewModel != this)
                {
                    currentTabbedPage.CurrentPageChanged -= OnTabbedPageCurrentPageChanged;

                    currentTabbedPage.Children.Remove(currentTabbedPage.Children.Last());

                    var request = new MvxViewModelInstanceRequest(typeof(CollectableMoreTabViewModel));
                    // The view model is loaded with no parameters or saved state, then the page is
                    // created as a tab for it.
                    request.ViewModelInstance = _formsPagePresenter.ViewModelLoader.LoadViewModel<IEnumerable<CollectableRootViewModel.CollectableDataModel>>(request, null, null, null);
                    var page = _formsPagePresenter.CreatePage(typeof(Pages.CollectableMoreTabPage), request, new MvvmCross.Forms.Presenters.Attributes.MvxTabbedPagePresentationAttribute(MvvmCross.Forms.Presenters.Attributes.TabbedPosition.Tab));
                    currentTabbedPage.Children.Add(page);
                }
            }
        }
    }
}
