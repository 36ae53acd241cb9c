/*
 * Hosts the collectable tabs as a flyout detail inside a navigation page, and tells the root view
 * model which tab's view model is active. When the page is disposed, it disposes its custom title
 * view.
 */
using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectableRootPage : MvxTabbedPage<CollectableRootViewModel>, IDisposable
    {
        public CollectableRootPage()
        {
            InitializeComponent();
        }

        // the view model's title bar follows the active tab (also the first one added)
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // A tab that is not an MvxContentPage passes null, and a null ViewModel skips the
            // call.
            ViewModel?.SetCurrentTabViewModel((CurrentPage as MvxContentPage)?.ViewModel);
        }

        public void Dispose()
        {
            // Null-conditional, so disposing works even if no title view exists.
            CustomTitle?.Dispose();
        }
    }
}
