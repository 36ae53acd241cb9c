/*
 * Shows the item list as a flyout detail and scrolls it to an entry when the view model raises
 * ScrollToItemEntry. It swaps the item source between grouped Data and flat UngroupedData to
 * follow GroupEntries. Both subscriptions are made once the view model is set, and disposing the
 * page disposes its custom title view.
 */
using System;
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class ItemsPage : MvxContentPage<ItemsViewModel>, IDisposable
    {
        public ItemsPage()
        {
            InitializeComponent();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.ScrollToItemEntry += (s, entry) =>
            {
                // The scroll is posted to the main thread, so the event can be raised from any
                // thread; it puts the entry at the top without animation.
                MainThread.BeginInvokeOnMainThread(() => DataListView.FlowScrollTo(entry, ScrollToPosition.Start, false));
            };

            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.GroupEntries))
                {
                    // E.g. GroupEntries true binds the list to Data, false to UngroupedData.
                    DataListView.SetBinding(FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
                }
            };
            // Initial binding; the handler above reacts only to later changes.
            DataListView.SetBinding(FlowListView.FlowItemsSourceProperty, ViewModel.GroupEntries ? nameof(ViewModel.Data) : nameof(ViewModel.UngroupedData));
        }

        public void Dispose()
        {
            CustomTitle?.Dispose();
        }
    }
}
