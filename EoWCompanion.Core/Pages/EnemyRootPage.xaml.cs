/*
 * Hosts the enemy tabs as a flyout detail in a navigation page and passes the shown tab's view
 * model to the root view model on each tab change. Disposing the page disposes its custom title
 * view.
 */
using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class EnemyRootPage : MvxTabbedPage<EnemyRootViewModel>, IDisposable
    {
        public EnemyRootPage()
        {
            InitializeComponent();
        }

        // the title bar searches in the active tab (also the first one added)
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // A tab that is not an MvxContentPage passes null.
            ViewModel?.SetCurrentTabViewModel((CurrentPage as MvxContentPage)?.ViewModel);
        }

        public void Dispose()
        {
            CustomTitle?.Dispose();
        }
    }
}
