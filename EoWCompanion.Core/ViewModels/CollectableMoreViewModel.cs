/*
 * Shows one collectable category as the last tab of the tabbed page at index 2 and puts the
 * category list page back when the user switches to another tab. It subscribes to the tabbed
 * page's CurrentPageChanged each time its view appears, and the handler undoes the swap made by
 * CollectableMoreTabViewModel. The list page is loaded with a null parameter, so it shows the list
 * still held in that view model's static field.
 */
using JetBrains.Annotations;
using MvvmCross.Commands;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Acr.UserDialogs;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class CollectableMoreViewModel : CollectableViewModel
    {
        private readonly IMvxFormsPagePresenter _formsPagePresenter;

        public CollectableMoreViewModel(IMvxFormsPagePresenter formsPagePresenter, IUserDialogs userDialogs, IAppSettings appSettings, IMvxNavigationService navigationService) : base(userDialogs, appSettings, navigationService)
        {
            _formsPagePresenter = formsPagePresenter;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Removing the handler before adding it keeps a single subscription however often the
            // view appears.
            if (_formsPagePresenter.CurrentPageTree[2] is TabbedPage container)
            {
                container.CurrentPageChanged -= OnTabbedPageCurrentPageChanged;
                container.CurrentPageChanged += OnTabbedPageCurrentPageChanged;
            }
        }

        private void OnTabbedPageCurrentPageChanged(object sender, EventArgs e)
        {
            if (_formsPagePresenter.CurrentPageTree[2] is TabbedPage container)
            {
                // Runs only when the newly current page belongs to another view model, meaning the
                // user has left this tab.
                if(container.CurrentPage is MvxContentPage currentPage && currentPage.ViewModel != this)
                {
                    // Unsubscribing first stops the removal and re-add below, which can change the
                    // current page themselves, from re-entering this handler.
                    container.CurrentPageChanged -= OnTabbedPageCurrentPageChanged;

                    // The last tab is this page; the list page takes its place.
                    container.Children.Remove(container.Children.Last());

                    MvxViewModelInstanceRequest request = new MvxViewModelInstanceRequest(typeof(CollectableMoreTabViewModel));
                    request.ViewModelInstance = _formsPagePresenter.ViewModelLoader.LoadViewModel<IEnumerable<CollectableRootViewModel.CollectableDataModel>>(
                        request, null, null, null);
                    
                    container.Children.Add(_formsPagePresenter.CreatePage(
                        typeof(CollectableMoreTabPage), 
                        request, 
                        new MvxTabbedPagePresentationAttribute(TabbedPosition.Tab)));
                }
            }
        }
    }
}
