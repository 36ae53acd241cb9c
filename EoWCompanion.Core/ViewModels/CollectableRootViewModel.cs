/*
 * Shows the collectables checklist as a set of tabs and keeps each entry's done state in step with
 * the progress JSON held in app settings. Initialize prepares the entries and groups, opens one
 * tab per group (gathering later groups into one extra tab), then attaches to each entry's
 * PropertyChanged and applies stored progress. Ticking an entry queues the change, and a single
 * pending handler writes the merged state back through StoreProgress. The static IsLoaded flag
 * lets ShowEntryWhenLoaded wait for that setup before it selects a tab and shows an entry, and two
 * flags keep loading and storing from running over each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using NLog;
using Xamarin.Forms;
using static EoWCompanion.Core.Controls.CustomTitleView;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Pages;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Forms.Views;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace EoWCompanion.Core.ViewModels
{
    public class CollectableRootViewModel : MvxViewModel, IDisposable, IProgressEventViewModel
    {
        /// <summary>
        /// Navigation parameter handed to each tab view model: the group key, optional grouping and
        /// sort property names, the group's entries, and its header and footer text.
        /// </summary>
        public class CollectableDataModel
        {
            public string Key { get; set; }
            public string GroupBy { get; set; }
            public string SortBy { get; set; }
            public IList<MapEntry> Data { get; set; }
            public string Header { get; set; }
            public string Footer { get; set; }

            /// <summary>
            /// Ungrouped form where GroupBy and SortBy stay null; ShowTabViewModels uses it for the
            /// flat CollectableViewModel tabs.
            /// </summary>
            public CollectableDataModel(string key, IList<MapEntry> data, string header = null, string footer = null) : this(key, null, null, data, header, footer)
            {
            }

            public CollectableDataModel(string key, string groupBy, string sortBy, IList<MapEntry> data, string header = null, string footer = null)
            {
                Key = key;
                GroupBy = groupBy;
                SortBy = sortBy;
                Data = data;
                Header = header;
                Footer = footer;
            }
        }


        private readonly IAppSettings _appSettings;
        private readonly IMvxMessenger _messenger;
        private readonly IMvxNavigationService _navigationService;
        private readonly IMvxFormsPagePresenter _formsPagePresenter;
        private readonly ICollectableGroupsDatabaseRepository _collectableGroupsDatabaseRepository;
        private readonly ICollectableGroupsDisplayDatabaseRepository _collectableGroupsDisplayDatabaseRepository;
        private readonly IMapEntryDatabaseRepository _mapEntryDatabaseRepository;

        /// <summary>
        /// Set only once handlers are actually attached to _entries, so Register and Unregister
        /// stay paired and a handler is not added twice.
        /// </summary>
        private bool _entryPropertyChangedRegistered;
        /// <summary>
        /// Pending (entry key, done) changes in the order they were raised; StoreProgress drains it
        /// after scanning the entries, so a queued change overrides the scanned state for its key.
        /// </summary>
        private readonly Queue<(string, bool)> _progressChangeQueue = new Queue<(string, bool)>();
        /// <summary>
        /// True while one OnEntryPropertyChanged call is waiting to store; later changes only
        /// enqueue and are picked up by that call's StoreProgress.
        /// </summary>
        private bool _alreadyWaitingForUpdate;
        private MapEntry[] _entries;
        private readonly NLog.ILogger _logger = LogManager.GetCurrentClassLogger();
        private MvxSubscriptionToken _subscriptionToken;
        /// <summary>
        /// Set only after a LoadProgress pass completes without an exception, so Initialize can
        /// skip its own load.
        /// </summary>
        private bool _initialProgressLoaded;
        private bool _isProgressLoading;
        private bool _isProgressStoring;

        /// <summary>
        /// Static and so shared by every instance; the constructor clears it and Initialize sets it
        /// once the tabs exist, which is what ShowEntryWhenLoaded polls for.
        /// </summary>
        internal static bool IsLoaded { get; private set; }

        /// <summary>
        /// Falls back to the resource title when no tab is active or the active tab gives no parent
        /// title.
        /// </summary>
        public string Title =>
            ActiveTabViewModel?.ParentTitle ??
            AppResources.CollectableRootPage_Title;

        public SearchType SearchType => ActiveTabViewModel == null
            ? SearchType.None
            : SearchType.DoneSearch;

        private ITitleTabViewModel _activeTabViewModel;

        public ITitleTabViewModel ActiveTabViewModel
        {
            get => _activeTabViewModel;
            // Title and SearchType both derive from the active tab, so they are raised along with
            // it; assigning an equal value raises nothing.
            private set
            {
                if (Equals(_activeTabViewModel, value))
                    return;
                _activeTabViewModel = value;
                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(SearchType));
                RaisePropertyChanged(nameof(ActiveTabViewModel));
            }
        }

        public CollectableRootViewModel(IAppSettings appSettings, IMvxMessenger messenger, IMvxNavigationService navigationService,
            IMvxFormsPagePresenter formsPagePresenter,
            ICollectableGroupsDatabaseRepository collectableGroupsDatabaseRepository,
            ICollectableGroupsDisplayDatabaseRepository collectableGroupsDisplayDatabaseRepository,
            IMapEntryDatabaseRepository mapEntryDatabaseRepository)
        {
            IsLoaded = false;

            _appSettings = appSettings;
            _messenger = messenger;
            _navigationService = navigationService;
            _formsPagePresenter = formsPagePresenter;
            _collectableGroupsDatabaseRepository = collectableGroupsDatabaseRepository;
            _collectableGroupsDisplayDatabaseRepository = collectableGroupsDisplayDatabaseRepository;
            _mapEntryDatabaseRepository = mapEntryDatabaseRepository;
        }

        /// <summary>
        /// Deep-link entry point where list is a group key and entry an optional URL-encoded entry
        /// key. A key with no match yields null, and then only the tab is selected.
        /// ShowEntryWhenLoaded is not awaited, so Init returns at once while the selection waits
        /// for Initialize to finish.
        /// </summary>
        public void Init(string list, string entry)
        {
            if (!string.IsNullOrEmpty(list))
            {
                if (!string.IsNullOrEmpty(entry))
                {
                    entry = WebUtility.UrlDecode(entry);
                }

                var entryFound = !string.IsNullOrEmpty(entry)
                    ? _mapEntryDatabaseRepository.GetFilteredFirst(e => e.Key == entry)
                    : null;
                ShowEntryWhenLoaded(
                    list,
                    entryFound
                );
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Returns the flat entry array used for progress tracking and the entries grouped per
            // display group used to build the tabs.
            var preparedData = await ChecklistHelper.PrepareChecklistContent(_appSettings, _mapEntryDatabaseRepository,
                _collectableGroupsDisplayDatabaseRepository, _collectableGroupsDatabaseRepository);

            _entries = preparedData.data;

            await Task.Delay(100); // Fix for ViewPager to fully setup before adding new pages

            await ShowTabViewModels(preparedData.entriesInGroupsDict);

            // Attached here because ViewAppeared may have run before _entries existed, in which
            // case its registration did nothing.
            RegisterDataPropertyChanged();
            IsLoaded = true;

            // Skipped when ViewAppeared or a ProgressChanged message has already applied progress
            // without an error after _entries was set.
            if (!_initialProgressLoaded)
            {
                LoadProgress();
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (_subscriptionToken == null)
            {
                // A strong reference keeps the handler alive for as long as the token is held; the
                // token is released in ViewDisappeared or Dispose. Any ProgressChanged app event
                // reapplies the stored progress to the entries.
                _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
                {
                    if (e.Event == AppEvent.OccuredEvent.ProgressChanged)
                    {
                        LoadProgress();
                    }
                }, MvxReference.Strong);
            }

            RegisterDataPropertyChanged();
            // Reapplies progress on each return to the view, but only once entries exist; before
            // that, Initialize does the first load.
            if (_entries != null && _entries.Any())
            {
                LoadProgress();
            }
        }

        public override void ViewDisappeared()
        {
            // While the view is hidden, done changes are neither queued nor stored by this
            // instance; the reload in ViewAppeared brings the entries back in line with settings.
            UnregisterDataPropertyChanged();

            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }
            
            base.ViewDisappeared();
        }

        /// <summary>
        /// Direct tabs are opened through navigation in dictionary order, and groups with
        /// GroupOrder above 3 go into one extra tab when there are at least two of them.
        /// </summary>
        public async Task ShowTabViewModels(Dictionary<CollectableGroupsDisplay, List<MapEntry>> data)
        {
            // Groups with no entries get no tab at all.
            var lazyEntries = data
                .Where(p => p.Value.Any())
                .ToArray();
            var lazyDisplayList = lazyEntries
                .Where(p => p.Key.GroupOrder > 3)
                .ToArray();
            // Example: six non-empty groups with orders 1 to 6 give direct tabs for 1 to 3 and one
            // extra tab holding 4 to 6; with only one group above 3, every group, that one
            // included, gets its own direct tab.
            var startDisplayList = lazyDisplayList.Length > 1
                ? lazyEntries.Where(p => p.Key.GroupOrder <= 3).ToArray()
                : lazyEntries;

            
            foreach (var entry in startDisplayList)
            {
                // Grouped displays get the grouping view model with GroupBy and SortBy; every
                // other display gets the flat list view model.
                if (entry.Key.Display == GroupDisplay.Grouped)
                {
                    await _navigationService.Navigate<CollectableGroupingViewModel, CollectableDataModel>(new CollectableDataModel(entry.Key.GroupKey, entry.Key.GroupBy, entry.Key.SortBy, entry.Value, entry.Key.Header, entry.Key.Footer));
                }
                else
                {
                    await _navigationService.Navigate<CollectableViewModel, CollectableDataModel>(new CollectableDataModel(entry.Key.GroupKey, entry.Value, entry.Key.Header, entry.Key.Footer));
                }
            }

            if (lazyDisplayList.Length > 1)
            {
                var lazyData = lazyDisplayList.Select(p =>
                    new CollectableDataModel(p.Key.GroupKey, p.Key.GroupBy, p.Key.SortBy, p.Value, p.Key.Header, p.Key.Footer));

                // The extra tab is built by hand rather than through navigation: its view model is
                // loaded with the remaining groups as its parameter before a page is created for
                // it.
                var viewModelRequest = new MvxViewModelInstanceRequest(typeof(CollectableMoreTabViewModel));
                viewModelRequest.ViewModelInstance =
                    _formsPagePresenter.ViewModelLoader.LoadViewModel(
                        viewModelRequest,
                        lazyData,
                        null,
                        null
                    );
                // The page is appended as the last child of the first TabbedPage in the page tree;
                // when none is found, the page is not added.
                var lazyPage = _formsPagePresenter.CreatePage(
                    typeof(CollectableMoreTabPage),
                    viewModelRequest,
                    new MvxTabbedPagePresentationAttribute(TabbedPosition.Tab)
                );

                (_formsPagePresenter.CurrentPageTree
                    .FirstOrDefault(p => p is TabbedPage)
                    as TabbedPage)?.Children.Add(lazyPage);
            }
        }

        /// <summary>
        /// Polls every 250 ms until IsLoaded is true, then picks the tab for groupKey and asks its
        /// view model to show the entry. The search tries a direct child tab whose view model has
        /// that group key, then a group held by the extra tab, and otherwise stays on the tab
        /// already selected.
        /// </summary>
        internal static async Task ShowEntryWhenLoaded(string groupKey, MapEntry entry)
        {
            do
            {
                await Task.Delay(250);
            } while (!IsLoaded);

            var tabbedPage = FormsApp.GetCurrentActivePage<TabbedPage>();
            if (tabbedPage != null)
            {
                var targetPage = tabbedPage.CurrentPage;
                var targetViewModel = ((MvxContentPage)targetPage).ViewModel as ICollectableTabViewModel;

                var found = false;
                foreach (var page in tabbedPage.Children.Cast<MvxContentPage>())
                {
                    if ((page.ViewModel as ICollectableTabViewModel) is var pageView &&
                        pageView?.GroupKey == groupKey)
                    {
                        targetPage = page;
                        targetViewModel = pageView;
                        found = true;
                        break;
                    }
                }

                var shownInMoreTab = false;
                if (!found)
                {
                    // ShowTabViewModels appends the extra tab after every direct tab, so only the
                    // last child is checked.
                    if ((tabbedPage.Children.LastOrDefault() as CollectableMoreTabPage) is var moreTabPage &&
                        moreTabPage != null)
                    {
                        var data =
                            moreTabPage.ViewModel.Data.FirstOrDefault(d => d.Data.Key == groupKey);
                        if (data != null)
                        {
                            // After the group is opened, the last child is selected and read back
                            // from CurrentPage as the target, and the later selection step is
                            // skipped.
                            await moreTabPage.ViewModel.ShowTabCommand.ExecuteAsync(data);
                            // Displaying a grouping view requires some extra work on groups
                            // -> give it time to finish
                            await Task.Delay(100);
                            // The page switch is queued to the main thread, so the following delay
                            // gives it time to apply before CurrentPage is read.
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                tabbedPage.CurrentPage = tabbedPage.Children.LastOrDefault();
                            });
                            // This should cause the initialization of the grouping page
                            // and all groups inside
                            await Task.Delay(100);

                            targetPage = tabbedPage.CurrentPage;
                            targetViewModel = ((MvxContentPage)targetPage).ViewModel as ICollectableTabViewModel;
                            shownInMoreTab = true;
                        }
                    }
                }

                if (!shownInMoreTab)
                {
                    // Selects either the matched direct tab or the page that was current at the
                    // start.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        tabbedPage.CurrentPage = targetPage;
                    });
                    await Task.Delay(100);
                }

                if (entry != null)
                {
                    // With no entry, only the tab selection happens.
                    targetViewModel?.ShowEntry(entry);
                }
            }
        }

        /// <summary>
        /// Progress JSON maps mode to save slot to entry key to done flag. For the active mode and
        /// slot, every entry is set from it, and keys missing there become not done; if the mode or
        /// slot is absent, entries keep their current state. Failures are logged and leave
        /// _initialProgressLoaded unchanged.
        /// </summary>
        private void LoadProgress()
        {
            // Fits two important cases:
            //  - Android dialog reload causes double setup
            //  - If data is currently updated -> load that instead
            if (_isProgressStoring)
            {
                return;
            }

            try
            {
                _isProgressLoading = true;

                // Settings are first initialized with the default mode when nothing has done so
                // yet, so ActiveMode and ActiveSaveSlot can be read.
                if (!_appSettings.AppSettingsFullyInitialized)
                {
                    var activeMode = Mvx.IoCProvider.Resolve<IModeDatabaseRepository>().GetDefault();
                    _appSettings.Init(activeMode);
                }

                var progress = JsonConvert
                    .DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings
                        .Progress);
                var mode = _appSettings.ActiveMode;
                var saveSlot = _appSettings.ActiveSaveSlot;
                if (progress != null && progress.ContainsKey(mode) && progress[mode].ContainsKey(saveSlot))
                {
                    foreach (var e in _entries)
                    {
                        // Example: slot data {"a": true, "b": false} marks entry a done and
                        // entries b and c not done.
                        e.IsDone = progress[mode][saveSlot].ContainsKey(e.Key) &&
                                   progress[mode][saveSlot][e.Key];
                    }
                }

                _initialProgressLoaded = true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        /// <summary>
        /// Rebuilds the active slot's map from the entries and queued changes and writes the whole
        /// progress JSON back. It returns without writing while LoadProgress is running, because
        /// the IsDone values are then being set from settings.
        /// </summary>
        private async Task StoreProgress()
        {
            if (_isProgressLoading)
            {
                return;
            }

            try
            {
                _isProgressStoring = true;

                var mode = _appSettings.ActiveMode;
                var saveSlot = _appSettings.ActiveSaveSlot;
                var itemList = new Dictionary<string, bool>();
                // Only done entries are collected, so an entry that is not done is absent from the
                // map unless a queued change adds it with false; entries sharing a key collapse to
                // one item.
                foreach (var e in _entries.Where(e => e.IsDone))
                {
                    if (!itemList.ContainsKey(e.Key))
                    {
                        itemList.Add(e.Key, e.IsDone);
                    }
                    else if (!itemList[e.Key])
                    {
                        itemList[e.Key] = e.IsDone;
                    }
                }

                // Queued changes are applied in arrival order, so the last change per key wins.
                // Example: a queue of (a, true) then (a, false) leaves a false even if an entry
                // with key a still reads done.
                while (_progressChangeQueue.Any())
                {
                    var (key, isDone) = _progressChangeQueue.Dequeue();
                    if (itemList.ContainsKey(key))
                    {
                        itemList[key] = isDone;
                    }
                    else
                    {
                        itemList.Add(key, isDone);
                    }
                }

                // The stored JSON is read again here, so slots of other modes and save slots are
                // kept; only the active slot is replaced as a whole, and missing mode or slot
                // levels are created.
                var progress = JsonConvert
                    .DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings
                        .Progress);
                if (progress != null)
                {
                    if (progress.ContainsKey(mode))
                    {
                        if (progress[mode].ContainsKey(saveSlot))
                        {
                            progress[mode][saveSlot] = itemList;
                        }
                        else
                        {
                            progress[mode].Add(saveSlot, itemList);
                        }
                    }
                    else
                    {
                        progress.Add(mode,
                            new Dictionary<int, IDictionary<string, bool>>() {{saveSlot, itemList}});
                    }
                }

                // The JSON is written with BooleanJsonConverter and handed to SetProgress under
                // the Progress property name.
                var progressJson = JsonConvert.SerializeObject(progress, new BooleanJsonConverter());
                _appSettings.SetProgress(nameof(IAppSettings.Progress), progressJson);
            }
            finally
            {
                _isProgressStoring = false;
            }
        }

        /// <summary>
        /// Reacts only to IsDone changes. Every change is queued, but only the first starts a
        /// store: it waits in 200 ms steps while ProgressBaseGroup reports child changes, so a
        /// group toggling many children ends in one write. Then it stores, refreshes Title and
        /// tells a collectable tab to refresh its progress.
        /// </summary>
        private async void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MapEntry.IsDone) && sender is MapEntry entry)
            {
                _progressChangeQueue.Enqueue((entry.Key, entry.IsDone));

                if (_alreadyWaitingForUpdate)
                {
                    return;
                }

                try
                {
                    _alreadyWaitingForUpdate = true;
                    while (ProgressBaseGroup<MapEntry>.IsChangingChilds)
                    {
                        await Task.Delay(200);
                    }
                    await StoreProgress();
                    await RaisePropertyChanged(nameof(Title));
                    if (ActiveTabViewModel is ICollectableTabViewModel tab)
                    {
                        tab.ProgressChanged();
                    }
                }
                finally
                {
                    // Cleared even when storing throws, so the next change can start a new store.
                    _alreadyWaitingForUpdate = false;
                }
            }
        }

        /// <summary>
        /// Called with the selected tab's view model; one that is not an ITitleTabViewModel clears
        /// the active tab, which restores the default title and SearchType.None.
        /// </summary>
        public void SetCurrentTabViewModel(IMvxViewModel viewModel) => ActiveTabViewModel = viewModel as ITitleTabViewModel;

        /// <summary>
        /// Does nothing before _entries is set and leaves the flag false, so a later call can still
        /// attach.
        /// </summary>
        public void RegisterDataPropertyChanged()
        {
            if (_entryPropertyChangedRegistered)
            {
                return;
            }

            if (_entries != null)
            {
                _entryPropertyChangedRegistered = true;
                foreach (var e in _entries)
                {
                    e.PropertyChanged += OnEntryPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Detaches from the same _entries array it attached to; the flag only resets when entries
        /// exist.
        /// </summary>
        public void UnregisterDataPropertyChanged()
        {
            if (!_entryPropertyChangedRegistered)
            {
                return;
            }

            if (_entries != null)
            {
                foreach (var e in _entries)
                {
                    e.PropertyChanged -= OnEntryPropertyChanged;
                }

                _entryPropertyChangedRegistered = false;
            }
        }

        /// <summary>
        /// Only releases the messenger subscription; entry handlers are removed in ViewDisappeared.
        /// </summary>
        public void Dispose()
        {
            _subscriptionToken?.Dispose();
        }
    }
}
