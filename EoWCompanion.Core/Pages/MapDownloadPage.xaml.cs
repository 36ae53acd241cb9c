/*
 * Shows the map download screen as a flyout detail in a navigation page; NoHistory keeps it out of
 * the navigation history, and the class only loads its layout.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true, NoHistory = true)]
    public partial class MapDownloadPage : MvxContentPage<MapDownloadViewModel>
    {
        public MapDownloadPage()
        {
            InitializeComponent();
        }
    }
}
