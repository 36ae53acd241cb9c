using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

namespace EoWCompanion.Core.Pages
{
    // the flyout root: MasterPage is its menu (Master), every other screen its detail
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Root, WrapInNavigationPage = false)]
    public class MasterDetailPage : MvxMasterDetailPage<MasterDetailViewModel>
    {
    }
}
