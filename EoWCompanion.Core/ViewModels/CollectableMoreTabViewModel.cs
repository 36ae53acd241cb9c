/*
 * Lists collectable categories in the last tab of the tabbed page at index 2 of the presenter's
 * page tree, and replaces that tab with a category's page when the user picks one. Prepare wraps
 * each data model in a ListEntryData, which keeps its count text current by listening to the
 * model's entries. ShowTabCommand removes the last tab, builds a grouped or plain page for the
 * chosen model, adds it as the new last tab and selects it.
 */
using JetBrains.Annotations;
using MvvmCross.Commands;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Pages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EoWCompanion.Core.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class CollectableMoreTabViewModel : MvxViewModel<IEnumerable<CollectableRootViewModel.CollectableDataModel>>
    {
        /// <summary>
        /// Wraps one data model as a list row and raises PropertyChanged for Detail whenever an
        /// entry's IsDone flag changes, so a bound row refreshes its count.
        /// </summary>
        public class ListEntryData : INotifyPropertyChanged
        {
            public string Icon => $"Tab_{Data.Key}.png";

            public string Title => AppResources.ResourceManager.GetString($"CollectablePage_{Data.Key}_Title");

            /// <summary>
            /// Done entries over all entries; with 3 of 10 entries done this reads "3 / 10".
            /// </summary>
            public string Detail => $"{Data.Data.Count(e => e.IsDone)} / {Data.Data.Count()}";

            public CollectableRootViewModel.CollectableDataModel Data { get; }

            public ListEntryData(CollectableRootViewModel.CollectableDataModel data)
            {
                Data = data;

                // Subscribes to the entries present at construction and turns each IsDone change
                // into a Detail change notice.
                foreach(MapEntry d in Data.Data)
                {
                    d.PropertyChanged += (sender, e) => 
                    {
                        if(e.PropertyName == nameof(MapEntry.IsDone))
                        {
                            OnPropertyChanged(nameof(Detail));
                        }
                    };
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            [NotifyPropertyChangedInvocator]
            protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private readonly IMvxFormsPagePresenter _formsPagePresenter;
        /// <summary>
        /// Static, so the list outlives this instance; a later instance prepared with a null
        /// parameter still shows the list stored here.
        /// </summary>
        private static ListEntryData[] _data;

        public ListEntryData[] Data => _data;

        public MvxAsyncCommand<ListEntryData> ShowTabCommand { get; }

        public CollectableMoreTabViewModel(IMvxFormsPagePresenter formsPagePresenter)
        {
            _formsPagePresenter = formsPagePresenter;

            ShowTabCommand = new MvxAsyncCommand<ListEntryData>(OnShowTabCommandExecute);
        }

        public override void Prepare(IEnumerable<CollectableRootViewModel.CollectableDataModel> parameter)
        {
            // A null parameter leaves the list from an earlier Prepare in place.
            if(parameter != null)
            {
                _data = parameter.Select(d => new ListEntryData(d)).ToArray();
            }
        }

        private async Task OnShowTabCommandExecute(ListEntryData data)
        {
            if(data == null)
            {
                return;
            }

            // Acts only when the page tree has a tabbed page at index 2; otherwise the command
            // does nothing.
            if (_formsPagePresenter.CurrentPageTree.Length > 2 && _formsPagePresenter.CurrentPageTree[2] is TabbedPage container)
            {
                // The last tab is the one showing this list; removing it frees that position for
                // the category page.
                await MainThread.InvokeOnMainThreadAsync(() => container.Children.Remove(container.Children.Last()));

                // A model with a non-empty GroupBy gets the grouped page, any other model gets the
                // plain page.
                if (!string.IsNullOrEmpty(data.Data.GroupBy))
                {
                    MvxViewModelInstanceRequest request = new MvxViewModelInstanceRequest(typeof(CollectableGroupingMoreViewModel));
                    // The view model is loaded with the chosen model as its parameter before the
                    // page is created, so the page binds to an already prepared instance.
                    request.ViewModelInstance = _formsPagePresenter.ViewModelLoader.LoadViewModel(
                        request, 
                        data.Data,
                        null, 
                        null);
                    Page container2 = _formsPagePresenter.CreatePage(
                        typeof(CollectableGroupingMorePage),
                        request,
                        new MvxTabbedPagePresentationAttribute(TabbedPosition.Tab));
                    await MainThread.InvokeOnMainThreadAsync(() => container.Children.Add(container2));
                }
                else
                {
                    MvxViewModelInstanceRequest request = new MvxViewModelInstanceRequest(typeof(CollectableMoreViewModel));
                    request.ViewModelInstance = _formsPagePresenter.ViewModelLoader.LoadViewModel(
                        request,
                        data.Data,
                        null,
                        null);
                    Page container2 = _formsPagePresenter.CreatePage(
                        typeof(CollectableMorePage),
                        request,
                        new MvxTabbedPagePresentationAttribute(TabbedPosition.Tab));
                    await MainThread.InvokeOnMainThreadAsync(() => container.Children.Add(container2));
                }

                // Selecting the new last tab shows the category page where the list was.
                await MainThread.InvokeOnMainThreadAsync(() => container.SelectedItem = container.Children.Last());
            }
        }
    }
}
