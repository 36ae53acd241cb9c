/*
 * Presents the sponsor tabs as a root tabbed page in a navigation page, and passes the shown tab's
 * view model to its own view model on each tab change.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(TabbedPosition.Root, WrapInNavigationPage = true)]
    public partial class SponsorRootPage : MvxTabbedPage<SponsorRootViewModel>
    {
        public SponsorRootPage()
        {
            InitializeComponent();
        }

        // The title bar searches the tab that is shown.
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // A tab that is not an MvxContentPage passes null.
            ViewModel?.SetCurrentTabViewModel((CurrentPage as MvxContentPage)?.ViewModel);
        }
    }
}
