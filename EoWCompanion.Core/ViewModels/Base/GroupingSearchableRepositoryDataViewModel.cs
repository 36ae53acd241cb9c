/*
 * Two abstract MvvmCross view model bases load every record of one type from a database
 * repository, then filter, sort and group the records for display, with a visibility toggle for
 * each group. Initialize restores the saved sort order, grouping flag and group toggles from the
 * app's checklist settings. It then fetches all data in the background and runs SearchCommand once
 * the data arrives. Each search passes AllData through PrefilterAllData, the text filter, the
 * derived ordering and grouping, then drops hidden groups and their entries before publishing
 * UngroupedData and Data. Closing the settings popup writes the settings back under keys built
 * from checklistSettingsPrefix and searches again, and the second class also takes an initial
 * filter string through Prepare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Json;
using Newtonsoft.Json;

namespace EoWCompanion.Core.ViewModels.Base
{
    /// <summary>
    /// TGroup is an observable collection of TData that also supplies a header key, so a group can
    /// be enumerated for its entries and matched against GroupFilterEntry.Key.
    /// </summary>
    public abstract class GroupingSearchableRepositoryDataViewModel<TGroup, TData> : MvxViewModel
        where TGroup : System.Collections.ObjectModel.ObservableCollection<TData>, IGroupHeader
        where TData : ISearchable
    {
        /// <summary>
        /// Source of AllData; it is read only once, in Initialize.
        /// </summary>
        private readonly IDatabaseRepository<TData> _databaseRepository;
        /// <summary>
        /// Zero means the orders returned by OrderUngroupData and OrderGroupData are used as they
        /// are; any other value reverses both.
        /// </summary>
        private int _sortOrderIndex = 0;

        /// <summary>
        /// Backing field for Filter; derived types can set it without triggering a search.
        /// </summary>
        protected string filter;
        protected bool groupEntries = true;
        /// <summary>
        /// Created lazily, and only once the app has loaded; while it is null, searches run without
        /// a dialog.
        /// </summary>
        protected IProgressDialog progressDialog;

        protected IAppSettings appSettings;

        private bool showSettingsPopup = false;
        private GroupFilterEntry[] showGroupFilter;
        private TData[] ungroupedData;
        private TGroup[] data;

        #region Properties
        /// <summary>
        /// Full result of the repository before any filtering; it stays null until the background
        /// load completes, and searches before that return at once.
        /// </summary>
        protected TData[] AllData { get; private set; }

        /// <summary>
        /// Text passed to each item's DoesMatch during a search.
        /// </summary>
        public string Filter
        {
            get => filter;
            set
            {
                if (string.Equals(filter, value))
                {
                    return;
                }

                filter = value;
                RaisePropertyChanged(() => Filter);

                // Clearing the text re-runs the search at once so the full list returns; a
                // non-empty value does not search by itself and waits for SearchCommand.
                if (string.IsNullOrEmpty(filter))
                {
                    SearchCommand.Execute();
                }
            }
        }

        public bool ShowSettingsPopup
        {
            get => showSettingsPopup;
            private set
            {
                if (showSettingsPopup == value)
                {
                    return;
                }

                showSettingsPopup = value;
                RaisePropertyChanged(() => ShowSettingsPopup);
            }
        }

        /// <summary>
        /// Setting this only notifies; the list is reordered on the next search, for example when
        /// the settings popup is hidden.
        /// </summary>
        public int SortOrderIndex
        {
            get => _sortOrderIndex;
            set
            {
                if (_sortOrderIndex == value)
                {
                    return;
                }

                _sortOrderIndex = value;
                RaisePropertyChanged(() => SortOrderIndex);
            }
        }

        /// <summary>
        /// Stored and restored with the other settings; the search here does not read it, so both
        /// UngroupedData and Data are produced whatever its value.
        /// </summary>
        public bool GroupEntries
        {
            get => groupEntries;
            set
            {
                if (groupEntries == value)
                {
                    return;
                }

                groupEntries = value;
                RaisePropertyChanged(() => GroupEntries);
            }
        }

        /// <summary>
        /// One entry per group header key seen so far; a Value of false hides that group and its
        /// entries.
        /// </summary>
        public GroupFilterEntry[] ShowGroupFilter
        {
            get => showGroupFilter;
            private set
            {
                // Arrays compare by reference, so every search publishes a new array and raises
                // the notification.
                if (object.Equals(showGroupFilter, value))
                {
                    return;
                }

                showGroupFilter = value;
                RaisePropertyChanged(() => ShowGroupFilter);
            }
        }

        /// <summary>
        /// Filtered, ordered entries, with the entries of hidden groups removed.
        /// </summary>
        public TData[] UngroupedData
        {
            get => ungroupedData;
            private set
            {
                if (object.Equals(ungroupedData, value))
                {
                    return;
                }

                ungroupedData = value;
                RaisePropertyChanged(() => UngroupedData);
            }
        }

        /// <summary>
        /// Visible groups in display order; the setter is protected so derived types can publish
        /// their own grouping.
        /// </summary>
        public TGroup[] Data
        {
            get => data;
            protected set
            {
                if (object.Equals(data, value))
                {
                    return;
                }

                data = value;
                RaisePropertyChanged(() => Data);
            }
        }
        #endregion

        #region Commands
        public MvxCommand SearchCommand { get; }
        public MvxCommand ShowSettingsCommand { get; }
        public MvxCommand ResetSettingsCommand { get; }
        public MvxCommand HideSettingsCommand { get; }
        #endregion

        protected GroupingSearchableRepositoryDataViewModel(IAppSettings settings, IDatabaseRepository<TData> databaseRepository)
        {
            _databaseRepository = databaseRepository;
            appSettings = settings;

            // If the app is not loaded yet this creates nothing; each search tries again.
            GenerateProgressDialog();

            // Start with an empty toggle list so the search can always copy it, even when nothing
            // was saved.
            ShowGroupFilter = new GroupFilterEntry[0];

            SearchCommand = new MvxCommand(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        /// <summary>
        /// Settings are restored before the data load starts, so the first search already uses the
        /// saved order and toggles.
        /// </summary>
        public async override Task Initialize()
        {
            await base.Initialize();

            // Keys are the prefix plus a suffix; for a TData type named Foo this gives
            // Foo::ShowGroupFilter. The stored value is the JSON text written by
            // OnHideSettingsCommandExecute.
            var savedGroupFilter = appSettings.ChecklistSettings[checklistSettingsPrefix + "::ShowGroupFilter"];
            if (savedGroupFilter != null)
            {
                ShowGroupFilter = JsonConvert.DeserializeObject<GroupFilterEntry[]>(savedGroupFilter.ToString());
            }

            var savedSortOrderIndex = appSettings.ChecklistSettings[checklistSettingsPrefix + "::SortOrderIndex"];
            if (savedSortOrderIndex != null)
            {
                // Writes the backing field directly, so no change notification is raised; if the
                // value does not parse, TryParse sets the field to 0.
                int.TryParse(savedSortOrderIndex.ToString(), out _sortOrderIndex);
            }

            var savedGroupEntries = appSettings.ChecklistSettings[checklistSettingsPrefix + "::GroupEntries"];
            if (savedGroupEntries != null)
            {
                // Same direct write; an unparsable value leaves groupEntries false, because
                // TryParse assigns its out value even on failure.
                bool.TryParse(savedGroupEntries.ToString(), out groupEntries);
            }

            // Runs after the base keys are read, so derived types can restore their own keys from
            // the same dictionary.
            LoadAdditionalChecklistSettings(appSettings.ChecklistSettings);

            // Initialize returns before the data arrives. The continuation stores AllData, lets
            // derived types react through DataLoaded, and then runs the first search.
            _ = Task.Run(() =>
            {
                _ = _databaseRepository.GetAllAsync().ContinueWith(async data =>
                {
                    AllData = (await data).ToArray();

                    await DataLoaded();

                    SearchCommand.Execute();
                });
            });
        }

        /// <summary>
        /// Hook called after AllData is set and before the first search.
        /// </summary>
        protected virtual Task DataLoaded()
        {
            // To be implemented in derivatives
            return Task.CompletedTask;
        }

        #region Events
        /// <summary>
        /// Runs the whole pipeline on each call and replaces all three published arrays.
        /// </summary>
        protected virtual void OnSearchCommandExecute()
        {
            try
            {
                // Nothing can be shown before the background load finishes; the finally block
                // still runs.
                if (AllData == null)
                {
                    return;
                }

                if (progressDialog == null)
                {
                    GenerateProgressDialog();
                }
                // The dialog is shown only after the app has loaded, and the finally block hides
                // it whether the search completes, returns early or throws.
                if (FormsApp.ApplicationLoaded)
                {
                    progressDialog?.Show();
                }

                // Derived types can narrow the set before text matching; by default the whole
                // array passes through.
                var data = PrefilterAllData(AllData);

                // Matches the filter, then orders; a non-zero SortOrderIndex reverses the result,
                // so an order of a, b, c becomes c, b, a.
                var tmpUngrouped = (SortOrderIndex == 0
                    ? OrderUngroupData(data.Where(d => d.DoesMatch(Filter)))
                    : OrderUngroupData(data.Where(d => d.DoesMatch(Filter))).Reverse()).ToList();

                // Groups are built from the entries already in display order, then ordered by
                // OrderGroupData and reversed by the same rule.
                var tmpGrouped = (SortOrderIndex == 0
                    ? OrderGroupData(GroupData(tmpUngrouped))
                    : OrderGroupData(GroupData(tmpUngrouped)).Reverse()).ToList();

                // Works on a copy of the toggles: known headers get their Header refreshed to the
                // current group object, and new headers are added as visible. Toggles for headers
                // that are no longer present are kept, so a hidden group stays hidden if it comes
                // back later.
                var tmpShowGroupFilter = ShowGroupFilter.ToList();
                foreach (var grpData in tmpGrouped)
                {
                    var existingFilter = tmpShowGroupFilter.FirstOrDefault(f => f.Key == grpData.HeaderKey);
                    if (existingFilter != null)
                    {
                        existingFilter.Header = grpData;
                    }
                    else
                    {
                        tmpShowGroupFilter.Add(new GroupFilterEntry
                        {
                            Key = grpData.HeaderKey,
                            Value = true,
                            Header = grpData
                        });
                    }
                }

                // Example: with groups A (entry keys 1, 2) and B (key 3) and A toggled off, keys 1
                // and 2 are collected, leaving only entry 3 in the flat list and only group B in
                // the grouped list.
                var entriesToRemove = new List<string>();
                foreach (var grp in tmpGrouped.Where(g => tmpShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false))
                {
                    entriesToRemove.AddRange(grp.Select(x => x.Key));
                }
                tmpUngrouped.RemoveAll(d => entriesToRemove.Contains(d.Key));

                // A group whose header has no toggle stays, because the null-propagating
                // comparison does not yield false.
                tmpGrouped.RemoveAll(g => tmpShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false);

                // The three arrays are assigned only after all filtering is done, toggles first.
                ShowGroupFilter = tmpShowGroupFilter.ToArray();
                UngroupedData = tmpUngrouped.ToArray();
                Data = tmpGrouped.ToArray();
            }
            finally
            {
                // The dialog is hidden only if it is showing; the object is kept for later
                // searches.
                if (progressDialog?.IsShowing == true)
                {
                    progressDialog?.Hide();
                }
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Creates the indeterminate loading dialog only when the app has loaded, no dialog exists
        /// yet and the derived type allows one. AutoShow is off, so the search decides when it
        /// appears.
        /// </summary>
        protected void GenerateProgressDialog()
        {
            if (FormsApp.ApplicationLoaded && progressDialog == null && shouldGenerateProgressDialog)
            {
                var ud = Mvx.IoCProvider.Resolve<IUserDialogs>();
                progressDialog = ud.Progress(new ProgressDialogConfig
                {
                    Title = AppResources.ProgressDialog_Loading,
                    IsDeterministic = false,
                    AutoShow = false
                });
            }
        }

        /// <summary>
        /// Restores the defaults, then hides the popup, which also saves the defaults and searches
        /// again. The final notification refreshes every binding, including any settings that
        /// derived types reset.
        /// </summary>
        private void OnResetSettingsCommandExecute()
        {
            ResetAdditionalChecklistSettings();

            ShowGroupFilter = new GroupFilterEntry[0];
            SortOrderIndex = 0;
            GroupEntries = true;

            SearchCommand.Execute();
            HideSettingsCommand.Execute();

            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Saves derived keys first, then the three base keys under the prefix, with the toggles
        /// serialized as JSON. It then closes the popup and re-runs the search with the new
        /// settings.
        /// </summary>
        private void OnHideSettingsCommandExecute()
        {
            var settings = appSettings.ChecklistSettings;
            StoreAdditionalChecklistSettings(settings);
            settings[checklistSettingsPrefix + "::SortOrderIndex"] = SortOrderIndex;
            settings[checklistSettingsPrefix + "::GroupEntries"] = GroupEntries;
            settings[checklistSettingsPrefix + "::ShowGroupFilter"] = JsonConvert.SerializeObject(ShowGroupFilter);

            appSettings.ChecklistSettings = settings;

            ShowSettingsPopup = false;
            SearchCommand.Execute();
        }

        /// <summary>
        /// Derived types define how entries form groups and the base order of entries and groups;
        /// this class only reverses those orders.
        /// </summary>
        protected abstract IEnumerable<TGroup> GroupData(IEnumerable<TData> data);
        protected abstract IOrderedEnumerable<TData> OrderUngroupData(IEnumerable<TData> data);
        protected abstract IOrderedEnumerable<TGroup> OrderGroupData(IEnumerable<TGroup> group);
        #endregion

        #region Virtual Checklist Settings
        /// <summary>
        /// Namespace for all saved keys; override it when two view models share a TData type but
        /// need separate settings.
        /// </summary>
        protected virtual string checklistSettingsPrefix => typeof(TData).Name;

        protected virtual IEnumerable<TData> PrefilterAllData(TData[] data)
        {
            // To be implemented in derivatives
            return data;
        }

        /// <summary>
        /// Return false to run searches without any loading dialog.
        /// </summary>
        protected virtual bool shouldGenerateProgressDialog => true;

        /// <summary>
        /// Receives the same dictionary the base keys were read from.
        /// </summary>
        protected virtual void LoadAdditionalChecklistSettings(SafeDictionary<string, object> settings)
        {
            // To be implemented in derivatives
        }

        protected virtual void ResetAdditionalChecklistSettings()
        {
            // To be implemented in derivatives
        }

        protected virtual void StoreAdditionalChecklistSettings(SafeDictionary<string, object> settings)
        {
            // To be implemented in derivatives
        }
        #endregion
    }

    /// <summary>
    /// Same pipeline as the class above, but it is navigated to with a string parameter that
    /// becomes the initial text filter.
    /// </summary>
    public abstract class GroupingSearchableRepositoryDataWithFilterViewModel<TGroup, TData> : MvxViewModel<string>
        where TGroup : System.Collections.ObjectModel.ObservableCollection<TData>, IGroupHeader
        where TData : ISearchable
    {
        /// <summary>
        /// Read only once, in Initialize.
        /// </summary>
        private readonly IDatabaseRepository<TData> _databaseRepository;
        private int _sortOrderIndex = 0;

        protected string filter;
        protected bool groupEntries = true;
        protected IProgressDialog progressDialog;

        protected IAppSettings appSettings;

        private bool showSettingsPopup = false;
        private GroupFilterEntry[] showGroupFilter;
        private TData[] ungroupedData;
        private TGroup[] data;

        #region Properties
        /// <summary>
        /// Null until the background load completes.
        /// </summary>
        protected TData[] AllData { get; private set; }

        public string Filter
        {
            get => filter;
            set
            {
                if (string.Equals(filter, value))
                {
                    return;
                }

                filter = value;
                RaisePropertyChanged(() => Filter);

                // Clearing the filter re-runs the search; other values wait for SearchCommand.
                if (string.IsNullOrEmpty(filter))
                {
                    SearchCommand.Execute();
                }
            }
        }

        public bool ShowSettingsPopup
        {
            get => showSettingsPopup;
            private set
            {
                if (showSettingsPopup == value)
                {
                    return;
                }

                showSettingsPopup = value;
                RaisePropertyChanged(() => ShowSettingsPopup);
            }
        }

        public int SortOrderIndex
        {
            get => _sortOrderIndex;
            set
            {
                if (_sortOrderIndex == value)
                {
                    return;
                }

                _sortOrderIndex = value;
                RaisePropertyChanged(() => SortOrderIndex);
            }
        }

        public bool GroupEntries
        {
            get => groupEntries;
            set
            {
                if (groupEntries == value)
                {
                    return;
                }

                groupEntries = value;
                RaisePropertyChanged(() => GroupEntries);
            }
        }

        public GroupFilterEntry[] ShowGroupFilter
        {
            get => showGroupFilter;
            private set
            {
                // Arrays compare by reference, so each search publishes a new array.
                if (object.Equals(showGroupFilter, value))
                {
                    return;
                }

                showGroupFilter = value;
                RaisePropertyChanged(() => ShowGroupFilter);
            }
        }

        public TData[] UngroupedData
        {
            get => ungroupedData;
            private set
            {
                if (object.Equals(ungroupedData, value))
                {
                    return;
                }

                ungroupedData = value;
                RaisePropertyChanged(() => UngroupedData);
            }
        }

        public TGroup[] Data
        {
            get => data;
            protected set
            {
                if (object.Equals(data, value))
                {
                    return;
                }

                data = value;
                RaisePropertyChanged(() => Data);
            }
        }
        #endregion

        #region Commands
        public MvxCommand SearchCommand { get; }
        public MvxCommand ShowSettingsCommand { get; }
        public MvxCommand ResetSettingsCommand { get; }
        public MvxCommand HideSettingsCommand { get; }
        #endregion

        protected GroupingSearchableRepositoryDataWithFilterViewModel(IAppSettings settings, IDatabaseRepository<TData> databaseRepository)
        {
            _databaseRepository = databaseRepository;
            appSettings = settings;

            GenerateProgressDialog();

            // Empty toggles so the first search can copy them even when nothing was saved.
            ShowGroupFilter = new GroupFilterEntry[0];

            SearchCommand = new MvxCommand(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        /// <summary>
        /// Sets the field rather than the property, so no notification and no search happen here;
        /// the first search after the data load applies this text.
        /// </summary>
        public override void Prepare(string parameter)
        {
            filter = parameter;
        }

        /// <summary>
        /// Restores the saved settings before starting the background load, as the class above
        /// does.
        /// </summary>
        public async override Task Initialize()
        {
            await base.Initialize();

            var savedGroupFilter = appSettings.ChecklistSettings[checklistSettingsPrefix + "::ShowGroupFilter"];
            if (savedGroupFilter != null)
            {
                ShowGroupFilter = JsonConvert.DeserializeObject<GroupFilterEntry[]>(savedGroupFilter.ToString());
            }

            var savedSortOrderIndex = appSettings.ChecklistSettings[checklistSettingsPrefix + "::SortOrderIndex"];
            if (savedSortOrderIndex != null)
            {
                // Direct field write with no change notification; failed parsing yields 0.
                int.TryParse(savedSortOrderIndex.ToString(), out _sortOrderIndex);
            }

            var savedGroupEntries = appSettings.ChecklistSettings[checklistSettingsPrefix + "::GroupEntries"];
            if (savedGroupEntries != null)
            {
                // Failed parsing yields false.
                bool.TryParse(savedGroupEntries.ToString(), out groupEntries);
            }

            LoadAdditionalChecklistSettings(appSettings.ChecklistSettings);

            // Initialize returns before the data arrives; the continuation stores AllData, calls
            // DataLoaded, then runs the first search.
            _ = Task.Run(() =>
            {
                _ = _databaseRepository.GetAllAsync().ContinueWith(async data =>
                {
                    AllData = (await data).ToArray();

                    await DataLoaded();

                    SearchCommand.Execute();
                });
            });
        }

        protected virtual Task DataLoaded()
        {
            // To be implemented in derivatives
            return Task.CompletedTask;
        }

        #region Events
        /// <summary>
        /// Same steps as above: prefilter, match Filter, order, group, apply the group toggles,
        /// then publish.
        /// </summary>
        protected virtual void OnSearchCommandExecute()
        {
            try
            {
                if (AllData == null)
                {
                    return;
                }

                if (progressDialog == null)
                {
                    GenerateProgressDialog();
                }
                if (FormsApp.ApplicationLoaded)
                {
                    progressDialog?.Show();
                }

                var data = PrefilterAllData(AllData);

                // A non-zero SortOrderIndex reverses the order, so 1, 2, 3 becomes 3, 2, 1.
                var tmpUngrouped = (SortOrderIndex == 0
                    ? OrderUngroupData(data.Where(d => d.DoesMatch(Filter)))
                    : OrderUngroupData(data.Where(d => d.DoesMatch(Filter))).Reverse()).ToList();

                var tmpGrouped = (SortOrderIndex == 0
                    ? OrderGroupData(GroupData(tmpUngrouped))
                    : OrderGroupData(GroupData(tmpUngrouped)).Reverse()).ToList();

                // Existing toggles get the current group as Header; unseen headers are added as
                // visible.
                var tmpShowGroupFilter = ShowGroupFilter.ToList();
                foreach (var grpData in tmpGrouped)
                {
                    var existingFilter = tmpShowGroupFilter.FirstOrDefault(f => f.Key == grpData.HeaderKey);
                    if (existingFilter != null)
                    {
                        existingFilter.Header = grpData;
                    }
                    else
                    {
                        tmpShowGroupFilter.Add(new GroupFilterEntry
                        {
                            Key = grpData.HeaderKey,
                            Value = true,
                            Header = grpData
                        });
                    }
                }

                // Collects the keys of entries in groups toggled off, so they are removed from the
                // flat list as well.
                var entriesToRemove = new List<string>();
                foreach (var grp in tmpGrouped.Where(g => tmpShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false))
                {
                    entriesToRemove.AddRange(grp.Select(x => x.Key));
                }
                tmpUngrouped.RemoveAll(d => entriesToRemove.Contains(d.Key));

                // Groups without a toggle are kept.
                tmpGrouped.RemoveAll(g => tmpShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false);

                ShowGroupFilter = tmpShowGroupFilter.ToArray();
                UngroupedData = tmpUngrouped.ToArray();
                Data = tmpGrouped.ToArray();
            }
            finally
            {
                // Runs even on an early return or an exception.
                if (progressDialog?.IsShowing == true)
                {
                    progressDialog?.Hide();
                }
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Builds the dialog once, only after the app has loaded and if the derived type allows it.
        /// </summary>
        protected void GenerateProgressDialog()
        {
            if (FormsApp.ApplicationLoaded && progressDialog == null && shouldGenerateProgressDialog)
            {
                var ud = Mvx.IoCProvider.Resolve<IUserDialogs>();
                progressDialog = ud.Progress(new ProgressDialogConfig
                {
                    Title = AppResources.ProgressDialog_Loading,
                    IsDeterministic = false,
                    AutoShow = false
                });
            }
        }

        /// <summary>
        /// Hiding the popup afterwards also saves these defaults and searches again.
        /// </summary>
        private void OnResetSettingsCommandExecute()
        {
            ResetAdditionalChecklistSettings();

            ShowGroupFilter = new GroupFilterEntry[0];
            SortOrderIndex = 0;
            GroupEntries = true;

            SearchCommand.Execute();
            HideSettingsCommand.Execute();

            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Writes the derived and base settings under the prefix, closes the popup, and searches
        /// again.
        /// </summary>
        private void OnHideSettingsCommandExecute()
        {
            var settings = appSettings.ChecklistSettings;
            StoreAdditionalChecklistSettings(settings);
            settings[checklistSettingsPrefix + "::SortOrderIndex"] = SortOrderIndex;
            settings[checklistSettingsPrefix + "::GroupEntries"] = GroupEntries;
            settings[checklistSettingsPrefix + "::ShowGroupFilter"] = JsonConvert.SerializeObject(ShowGroupFilter);

            appSettings.ChecklistSettings = settings;

            ShowSettingsPopup = false;
            SearchCommand.Execute();
        }

        protected abstract IEnumerable<TGroup> GroupData(IEnumerable<TData> data);
        protected abstract IOrderedEnumerable<TData> OrderUngroupData(IEnumerable<TData> data);
        protected abstract IOrderedEnumerable<TGroup> OrderGroupData(IEnumerable<TGroup> group);
        #endregion

        #region Virtual Checklist Settings
        /// <summary>
        /// The default prefix is the type name of TData.
        /// </summary>
        protected virtual string checklistSettingsPrefix => typeof(TData).Name;

        /// <summary>
        /// By default all data passes through.
        /// </summary>
        protected virtual IEnumerable<TData> PrefilterAllData(TData[] data)
        {
            // To be implemented in derivatives
            return data;
        }

        protected virtual bool shouldGenerateProgressDialog => true;

        /// <summary>
        /// Derived types use this hook and the two below to read, reset and write their own
        /// settings in the shared dictionary.
        /// </summary>
        protected virtual void LoadAdditionalChecklistSettings(SafeDictionary<string, object> settings)
        {
            // To be implemented in derivatives
        }

        protected virtual void ResetAdditionalChecklistSettings()
        {
            // To be implemented in derivatives
        }

        protected virtual void StoreAdditionalChecklistSettings(SafeDictionary<string, object> settings)
        {
            // To be implemented in derivatives
        }
        #endregion
    }
}
