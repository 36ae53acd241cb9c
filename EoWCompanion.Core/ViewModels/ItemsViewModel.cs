/*
 * Loads every item entry from the database repository on a background task during Initialize. It
 * then filters them by the Filter text into UngroupedData and groups them by category into Data.
 * SearchCommand performs this filter-and-group pass and runs again when the filter is cleared or
 * settings are reset. Closing the settings popup writes the grouping choice to the checklist
 * settings under the key Initialize reads back. Init can name an entry by key, and
 * ShowEntryWhenLoaded polls the _isLoaded flag before raising ScrollToItemEntry for it.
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
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class ItemsViewModel : MvxViewModel
    {
        private readonly Queue<(string, bool)> _progressChangeQueue = new Queue<(string, bool)>();

        private readonly IAppSettings _appSettings;
        private readonly IMvxMessenger _messenger;
        private readonly IItemEntryDatabaseRepository _databaseRepository;

        private readonly IProgressDialog _progressDialog;

        /// <summary>
        /// Full unfiltered list loaded once in Initialize; it is null until then, which searches
        /// and ShowEntry treat as having no data.
        /// </summary>
        private ItemEntry[] _allData;

        /// <summary>
        /// Set only after _allData is loaded and the first search has run; ShowEntryWhenLoaded
        /// polls it.
        /// </summary>
        private bool _isLoaded;

        private string _filter;
        private int _showDoneIndex;
        private bool _groupEntries = true;
        private bool _showSettingsPopup;
        private ItemEntry[] _ungroupedData;
        private ItemEntryGroup[] _data;
        private MvxCommand _showSettingsCommand;
        private MvxCommand _resetSettingsCommand;
        private MvxCommand _hideSettingsCommand;

        public string Filter
        {
            get => _filter;
            set
            {
                // Only a real change raises notification. Clearing the filter re-runs the search
                // at once so the full list returns, while a non-empty filter waits for an explicit
                // SearchCommand.
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(nameof(Filter));

                    if (string.IsNullOrEmpty(_filter))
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
                    return;

                _showSettingsPopup = value;
                RaisePropertyChanged(nameof(ShowSettingsPopup));
            }
        }

        public bool GroupEntries
        {
            get => _groupEntries;
            set
            {
                if (_groupEntries == value)
                    return;

                _groupEntries = value;
                RaisePropertyChanged(nameof(GroupEntries));
            }
        }

        public ItemEntry[] UngroupedData
        {
            get => _ungroupedData;
            private set
            {
                // Equals on arrays compares references, so every new array produced by a search
                // raises a change, even one with identical contents.
                if (Equals(_ungroupedData, value))
                    return;

                _ungroupedData = value;
                RaisePropertyChanged(nameof(UngroupedData));
            }
        }

        public ItemEntryGroup[] Data
        {
            get => _data;
            private set
            {
                if (Equals(_data, value))
                    return;

                _data = value;
                RaisePropertyChanged(nameof(Data));
            }
        }

        public MvxCommand<bool> SearchCommand { get; }
        public MvxCommand ShowSettingsCommand
        {
            get => _showSettingsCommand;
            set
            {
                if (Equals(_showSettingsCommand, value))
                    return;

                _showSettingsCommand = value;
                RaisePropertyChanged(nameof(ShowSettingsCommand));
            }
        }

        public MvxCommand ResetSettingsCommand
        {
            get => _resetSettingsCommand;
            set
            {
                if (Equals(_resetSettingsCommand, value))
                    return;

                _resetSettingsCommand = value;
                RaisePropertyChanged(nameof(ResetSettingsCommand));
            }
        }

        public MvxCommand HideSettingsCommand
        {
            get => _hideSettingsCommand;
            set
            {
                if (Equals(_hideSettingsCommand, value))
                    return;

                _hideSettingsCommand = value;
                RaisePropertyChanged(nameof(HideSettingsCommand));
            }
        }

        public ItemsViewModel(IAppSettings appSettings, IMvxMessenger messenger, IUserDialogs userDialogs,
            IItemEntryDatabaseRepository databaseRepository)
        {
            _appSettings = appSettings;
            _messenger = messenger;
            _databaseRepository = databaseRepository;

            // The progress dialog is created once, hidden and indeterminate, and reused by every
            // search.
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig
            {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false,
            });

            SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        public void Init(string entry)
        {
            // An empty key skips the database lookup and passes null, so ShowEntry then searches
            // for an entry whose key is null.
            var entryObject = !string.IsNullOrEmpty(entry)
                ? _databaseRepository.GetFilteredFirst(e => e.Key == entry)
                : null;
            // Not awaited: Init returns at once while this call waits in the background for
            // loading to finish.
            ShowEntryWhenLoaded(entryObject);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The load runs on a thread-pool task that is not awaited, so Initialize completes
            // before any data exists; _isLoaded marks when it does.
            Task.Run(async () =>
            {
                var entries = _appSettings.ChecklistSettings["Item::GroupEntries"];
                if (entries != null)
                    bool.TryParse(entries.ToString(), out _groupEntries);

                _allData = (await _databaseRepository.GetAllAsync()).ToArray();

                SearchCommand.Execute(true);

                // Set last so waiters see both _allData and the searched Data already in place.
                _isLoaded = true;
            });
        }

        internal async Task ShowEntryWhenLoaded(ItemEntry entry)
        {
            // Always waits at least one 200 ms step before checking. For example, loading that
            // ends at 450 ms is seen at the 600 ms check, and with the extra 50 ms the entry is
            // shown at about 650 ms.
            do
            {
                await Task.Delay(200);
            } while (!_isLoaded);
            await Task.Delay(50);

            ShowEntry(entry);
        }

        public event ScrollToItemEntryHandler ScrollToItemEntry;

        public void ShowEntry(ItemEntry entry)
        {
            // Looks the entry up again in _allData by key so the scroll handler receives the
            // loaded instance; nothing is raised before loading or when the key is not found.
            var fullEntry = _allData?.FirstOrDefault(d => d.Key == entry?.Key);
            if (fullEntry != null) ScrollToItemEntry?.Invoke(this, fullEntry);
        }

        private void OnSearchCommandExecute(bool showLoading)
        {
            try
            {
                // The non-short-circuit & evaluates both operands; the dialog shows only when the
                // app has finished loading and the caller asked for it.
                if (FormsApp.ApplicationLoaded & showLoading)
                    _progressDialog.Show();

                var data = (_allData ?? Array.Empty<ItemEntry>()).AsEnumerable();
                // Matching is delegated to each entry's DoesMatch with the current Filter text,
                // which may be null or empty.
                data = data.Where(d => d.DoesMatch(Filter));
                UngroupedData = data.ToArray();

                // Grouped from the already filtered array, so the grouped and flat views hold the
                // same entries after each search.
                Data = GroupData(UngroupedData).ToArray();
            }
            finally
            {
                // Runs even if filtering or grouping throws, so the dialog is not left on screen.
                if (_progressDialog.IsShowing)
                    _progressDialog.Hide();
            }
        }

        private void OnResetSettingsCommandExecute()
        {
            // Restores the defaults and re-runs the search without the progress dialog. It then
            // closes the popup through HideSettingsCommand, which also persists GroupEntries as
            // true.
            _showDoneIndex = 0;
            GroupEntries = true;
            SearchCommand.Execute(false);
            HideSettingsCommand.Execute();
            // Raises change notification for every property so bindings pick up the reset values.
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            // The settings dictionary is read, changed and assigned back so the setter receives
            // the new value under the same key Initialize reads.
            var checklistSettings = _appSettings.ChecklistSettings;
            checklistSettings["Item::GroupEntries"] = GroupEntries;
            _appSettings.ChecklistSettings = checklistSettings;
            ShowSettingsPopup = false;
        }

        private IEnumerable<ItemEntryGroup> GroupData(IEnumerable<ItemEntry> data)
        {
            // GroupBy keeps categories in order of first appearance and entries in their original
            // order. For example, categories A, B, A give a group of two A entries followed by a
            // group of one B entry. Groups are yielded lazily and materialised by the caller's
            // ToArray.
            foreach (var groupValue in data.GroupBy(e => e.Category))
            {
                var group = new ItemEntryGroup();
                foreach (var itemEntry in groupValue)
                {
                    group.Add(itemEntry);
                }

                yield return group;
            }
        }
    }
}
