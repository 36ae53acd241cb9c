/*
 * Shows statistics as a flyout detail wrapped in a navigation page; the class only loads its
 * compiled layout.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class StatisticPage : MvxContentPage<StatisticViewModel>
    {
        public StatisticPage()
        {
            InitializeComponent();
        }
    }
}
