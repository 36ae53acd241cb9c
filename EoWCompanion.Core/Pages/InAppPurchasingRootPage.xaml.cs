/*
 * Presents the purchasing tabs as a root tabbed page wrapped in a navigation page; the class
 * itself only loads its compiled layout.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(TabbedPosition.Root, WrapInNavigationPage = true)]
    public partial class InAppPurchasingRootPage : MvxTabbedPage<InAppPurchasingRootViewModel>
    {
        public InAppPurchasingRootPage()
        {
            InitializeComponent();
        }
    }
}
