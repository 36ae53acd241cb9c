/*
 * Shows the guide selection list as a flyout detail. It swaps the list's item source between the
 * grouped Data and the flat UngroupedData to follow the view model's GroupEntries flag. The
 * binding is set once when the view model arrives and again on each change notification for that
 * flag.
 */
using System;
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class GuideSelectionPage : MvxContentPage<GuideSelectionViewModel>, IDisposable
    {
        public GuideSelectionPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.GroupEntries))
                {
                    // Rebinding by path name swaps the source; e.g. GroupEntries false binds the
                    // list to UngroupedData.
                    DataListView.SetBinding(FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
                }
            };
            // Sets the initial source, since the handler above only runs on later changes.
            DataListView.SetBinding(FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
        }

        public void Dispose()
        {
            CustomTitle?.Dispose();
        }
    }
}
