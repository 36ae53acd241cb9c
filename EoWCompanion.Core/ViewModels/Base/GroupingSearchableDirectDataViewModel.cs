/*
 * Base view model that filters, sorts and groups an array of items handed in through navigation,
 * and lets the user hide single groups and keep the chosen view settings. Prepare stores the
 * array. Initialize restores the sort order, the grouping flag and group visibility from the
 * checklist settings, then runs the search. The search command is the one path that rebuilds both
 * the flat and the grouped outputs. Subclasses supply grouping and ordering, and may prefilter the
 * data or add their own settings through the load, reset and store hooks; closing the settings
 * popup saves everything and searches again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace EoWCompanion.Core.ViewModels.Base
{
    /// <summary>
    /// TGroup is an observable collection of TData that carries a header key, so each group can be
    /// enumerated for its items and matched to a visibility entry by that key.
    /// </summary>
    public abstract class GroupingSearchableDirectDataViewModel<TGroup, TData> : MvxViewModel<TData[]>
        where TGroup : ObservableCollection<TData>, IGroupHeader
        where TData : ISearchable
    {
        int _sortOrderIndex;
        bool _showSettingsPopup;

        /// <summary>
        /// Setting this field directly raises no change notification and runs no search; only the
        /// Filter property does either.
        /// </summary>
        protected string filter;
        protected bool groupEntries = true;

        protected IProgressDialog progressDialog;
        protected IAppSettings appSettings;

        /// <summary>
        /// Visibility entries, one per group key seen so far; an entry whose Value is false hides
        /// that group and its items from both outputs.
        /// </summary>
        GroupFilterEntry[] _showGroupFilter;

        TData[] _ungroupedData;
        TGroup[] _data;

        /// <summary>
        /// The full unfiltered input, set in Prepare; every search starts again from it, so items
        /// filtered out earlier come back when the filter changes.
        /// </summary>
        protected TData[] AllData { get; private set;}

        public string Filter
        {
            get => filter;
            set
            {
                if (string.Equals(filter, value, StringComparison.Ordinal))
                {
                    return;
                }

                filter = value;
                RaisePropertyChanged(() => Filter);

                // Only clearing the text triggers a search; a non-empty filter takes effect only
                // when SearchCommand is executed.
                if (string.IsNullOrEmpty(filter))
                {
                    // Clear the filter if there is no search
                    SearchCommand.Execute();
                }
            }
        }

        public bool ShowSettingsPopup
        {
            get => _showSettingsPopup;
            private set
            {
                if (_showSettingsPopup == value)
                {
                    return;
                }

                _showSettingsPopup = value;
                RaisePropertyChanged(() => ShowSettingsPopup);
            }
        }

        /// <summary>
        /// Any non-zero value reverses the subclass ordering during the search: 0 keeps the order
        /// from OrderUngroupData and OrderGroupData, while 1 (or 5) gives that same order reversed.
        /// </summary>
        public int SortOrderIndex
        {
            get => _sortOrderIndex;
            set
            {
                if(_sortOrderIndex == value)
                {
                    return;
                }

                _sortOrderIndex = value;
                RaisePropertyChanged(() => SortOrderIndex);
            } 
        }

        /// <summary>
        /// The flag is saved and restored with the settings, but the search builds both grouped and
        /// flat results whatever its value.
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

        public GroupFilterEntry[] ShowGroupFilter
        {
            get => _showGroupFilter;
            private set
            {
                // Equals compares array references, and each search assigns a fresh array, so
                // every search raises this change; the same holds for UngroupedData and Data.
                if (Equals(_showGroupFilter, value))
                {
                    return;
                }

                _showGroupFilter = value;
                RaisePropertyChanged(() => ShowGroupFilter);
            }
        }

        public TData[] UngroupedData
        {
            get => _ungroupedData;
            private set
            {
                if (Equals(_ungroupedData, value))
                {
                    return;
                }

                _ungroupedData = value;
                RaisePropertyChanged(() => UngroupedData);
            }
        }

        public TGroup[] Data
        {
            get => _data;
            protected set
            {
                if (Equals(_data, value))
                {
                    return;
                }

                _data = value;
                RaisePropertyChanged(() => Data);
            }
        }

        public MvxCommand SearchCommand { get; }

        public MvxCommand ShowSettingsCommand { get; }

        public MvxCommand ResetSettingsCommand { get; }

        public MvxCommand HideSettingsCommand { get; }

        protected GroupingSearchableDirectDataViewModel(IAppSettings settings)
        {
            appSettings = settings;

            // Creates the dialog only if the app has already loaded; otherwise the search tries
            // again later.
            GenerateProgressDialog();

            // Starts empty so the search can call ToList on it before any settings have been
            // loaded.
            ShowGroupFilter = new GroupFilterEntry[0];

            SearchCommand = new MvxCommand(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        /// <summary>
        /// MvvmCross calls Prepare with the navigation parameter before Initialize, so AllData is
        /// set by the time Initialize searches.
        /// </summary>
        public override void Prepare(TData[] data)
        {
            AllData = data;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Each key is the prefix plus a suffix; with the default prefix, a data type named
            // Item uses Item::ShowGroupFilter. The value is the JSON written when the settings
            // popup closes.
            var showGroupFilter = appSettings.ChecklistSettings[checklistSettingsPrefix + "::ShowGroupFilter"];
            if (showGroupFilter != null)
            {
                this.ShowGroupFilter = JsonConvert.DeserializeObject<GroupFilterEntry[]>(showGroupFilter.ToString());
            }

            var sortOrder = appSettings.ChecklistSettings[checklistSettingsPrefix + "::SortOrderIndex"];
            if (sortOrder != null)
            {
                // TryParse writes straight into the backing fields, so no change notification is
                // raised; if the text doesn't parse, the field becomes 0 or false.
                int.TryParse(sortOrder.ToString(), out _sortOrderIndex);
            }

            var groupEntries = appSettings.ChecklistSettings[checklistSettingsPrefix + "::GroupEntries"];
            if (groupEntries != null)
            {
                bool.TryParse(groupEntries.ToString(), out this.groupEntries);
            }

            // Subclass settings load before the first search, so that search already runs with
            // them in place.
            LoadAdditionalChecklistSettings(appSettings.ChecklistSettings);

            SearchCommand.Execute();
        }

        protected virtual void OnSearchCommandExecute()
        {
            try
            {
                if (AllData == null)
                {
                    return;
                }

                // Tried again here because the constructor may have run before the app finished
                // loading.
                if (progressDialog == null)
                {
                    GenerateProgressDialog();
                }

                if (FormsApp.ApplicationLoaded)
                {
                    progressDialog?.Show();
                }

                var preparedData = PrefilterAllData(AllData);

                // The text filter is applied before ordering. ToList yields a list, so the items
                // of hidden groups can be removed in place further down.
                var searchData = (SortOrderIndex != 0
                    ? OrderUngroupData(preparedData.Where(d => d.DoesMatch(Filter))).Reverse()
                    : OrderUngroupData(preparedData.Where(d => d.DoesMatch(Filter)))).ToList();

                var groupedData = (SortOrderIndex != 0
                    ? OrderGroupData(GroupData(searchData)).Reverse()
                    : OrderGroupData(GroupData(searchData))).ToList();

                // The list holds the same entry objects as ShowGroupFilter, so setting Header
                // below also updates the current entries.
                var groupFilter = ShowGroupFilter.ToList();

                foreach(var grpData in groupedData)
                {
                    var groupFilterEntry = groupFilter.FirstOrDefault(f => f.Key == grpData.HeaderKey);
                    if (groupFilterEntry != null)
                    {
                        groupFilterEntry.Header = grpData;
                    }
                    else
                    {
                        // A group seen for the first time is visible by default.
                        groupFilter.Add(new GroupFilterEntry()
                        {
                            Key = grpData.HeaderKey,
                            Value = true,
                            Header = grpData,
                        });
                    }
                }

                var entriesToRemove = new List<string>();

                // Visibility is read from the previous ShowGroupFilter; new groups are not in it
                // yet and so stay visible. Items of each hidden group are collected by Key and
                // also dropped from the flat list, so both outputs hide the same items.
                foreach (var hideGroup in groupedData.Where(g => ShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false))
                {
                    entriesToRemove.AddRange(hideGroup.Select(x => x.Key));
                }

                searchData.RemoveAll(d => entriesToRemove.Contains(d.Key));
                groupedData.RemoveAll(g => ShowGroupFilter.FirstOrDefault(f => f.Key == g.HeaderKey)?.Value == false);

                // Entries for groups missing from this search stay in the array, so a hidden group
                // stays hidden when a later filter brings it back.
                ShowGroupFilter = groupFilter.ToArray();
                UngroupedData = searchData.ToArray();
                Data = groupedData.ToArray();
            }
            finally
            {
                // Runs even when a subclass hook throws, so the dialog is hidden on every exit
                // path.
                if (progressDialog?.IsShowing == true)
                {
                    progressDialog?.Hide();
                }
            }
        }

        protected void GenerateProgressDialog()
        {
            // Created once and then reused. It is indeterminate and not shown automatically; the
            // search shows it explicitly, and subclasses can opt out through
            // shouldGenerateProgressDialog.
            if (FormsApp.ApplicationLoaded && progressDialog == null && shouldGenerateProgressDialog)
            {
                var userDialogs = Mvx.IoCProvider.Resolve<IUserDialogs>();
                progressDialog = userDialogs.Progress(new ProgressDialogConfig
                {
                    Title = AppResources.ProgressDialog_Loading,
                    IsDeterministic = false,
                    AutoShow = false
                });
            }
        }

        private void OnResetSettingsCommandExecute()
        {
            // Subclass resets run first so the search below already sees them. HideSettingsCommand
            // then saves the defaults and searches again, and RaiseAllPropertiesChanged refreshes
            // every binding, including subclass properties.
            ResetAdditionalChecklistSettings();

            ShowGroupFilter = new GroupFilterEntry[0];
            SortOrderIndex = 0;
            GroupEntries = true;

            SearchCommand.Execute();
            HideSettingsCommand.Execute();
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            // Subclass values are written first, so the three base keys overwrite any entries with
            // the same names before the dictionary is assigned back to ChecklistSettings.
            var customSettings = appSettings.ChecklistSettings;

            StoreAdditionalChecklistSettings(customSettings);

            customSettings[checklistSettingsPrefix + "::SortOrderIndex"] = SortOrderIndex;
            customSettings[checklistSettingsPrefix + "::GroupEntries"] = GroupEntries;
            customSettings[checklistSettingsPrefix + "::ShowGroupFilter"] = JsonConvert.SerializeObject(ShowGroupFilter);

            appSettings.ChecklistSettings = customSettings;

            this.ShowSettingsPopup = false;

            SearchCommand.Execute();
        }

        /// <summary>
        /// Hook applied before the text filter; by default it passes all items through unchanged.
        /// </summary>
        protected virtual IEnumerable<TData> PrefilterAllData(TData[] data)
        {
            return data;
        }

        protected abstract IEnumerable<TGroup> GroupData(IEnumerable<TData> data);

        protected abstract IOrderedEnumerable<TData> OrderUngroupData(IEnumerable<TData> data);

        protected abstract IOrderedEnumerable<TGroup> OrderGroupData(IEnumerable<TGroup> group);

        /// <summary>
        /// Prefix for the saved setting keys; it defaults to the data type name, so view models for
        /// different data types keep separate settings.
        /// </summary>
        protected virtual string checklistSettingsPrefix => typeof(TData).Name;

        protected virtual bool shouldGenerateProgressDialog => true;

        protected virtual void LoadAdditionalChecklistSettings(SafeDictionary<string, object> settings) { }

        protected virtual void ResetAdditionalChecklistSettings() { }

        protected virtual void StoreAdditionalChecklistSettings(SafeDictionary<string, object> settings) { }
    }
}
