/*
 * Builds the page's visual tree from its XAML at runtime, then fills the page's element fields by
 * looking each one up by its XAML name. After that, code elsewhere in the partial class can use
 * the list, summary grid, popups and ad view directly.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectableGroupingMorePage : MvxContentPage<CollectableGroupingMoreViewModel>, System.IDisposable
    {
        void __InitComponentRuntime()
        {
            // Must run before the lookups below, because the named elements only exist once the
            // XAML has been loaded into this page.
            this.LoadFromXaml(typeof(CollectableGroupingMorePage));
            // Each lookup yields null if no element carries that name, so renaming an element in
            // the XAML leaves its field null.
            DataListView = this.FindByName<EoWCompanion.Core.Controls.ExtendedFlowListView> ("DataListView");
            ChecklistSummaryGrid = this.FindByName<global::Xamarin.Forms.Grid> ("ChecklistSummaryGrid");
            PopupFrame = this.FindByName<global::Xamarin.Forms.Frame> ("PopupFrame");
            PopupScrollView = this.FindByName<global::Xamarin.Forms.ScrollView> ("PopupScrollView");
            PopupCloseButton = this.FindByName<EoWCompanion.Core.Controls.CommandGrid> ("PopupCloseButton");
            SettingsPopupFrame = this.FindByName<global::Xamarin.Forms.Frame> ("SettingsPopupFrame");
            FilterPopupScrollView = this.FindByName<global::Xamarin.Forms.ScrollView> ("FilterPopupScrollView");
            SettingsPopupCloseButton = this.FindByName<EoWCompanion.Core.Controls.CommandGrid> ("SettingsPopupCloseButton");
            AdMobGrid = this.FindByName<global::Xamarin.Forms.Grid> ("AdMobGrid");
            AdMobView = this.FindByName<EoWCompanion.Core.Controls.AdMobView> ("AdMobView");
        }
    }
}
