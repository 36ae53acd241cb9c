/*
 * Shows the smoothie recipe checklist, filters it by done state and search text, and keeps each
 * recipe's done flag in app settings as JSON grouped by game mode and save slot. Initialize loads
 * every recipe on a background task, runs the first search, subscribes to each entry's
 * PropertyChanged, marks the data as loaded and then applies the stored progress. Later IsDone
 * changes are queued and written back by StoreProgress, and an AppEvent from the messenger reloads
 * progress. The loading and storing flags stop the IsDone changes made during a load from being
 * stored again at once. Init waits for loading to finish before asking the view to scroll to a
 * requested entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using MvvmCross;
using ResourcesAppResources = EoWCompanion.Core.Resources.AppResources;

namespace EoWCompanion.Core.ViewModels
{
    public class SmoothieRecipesViewModel : MvxViewModel, IDisposable, IProgressEventViewModel
    {
        private readonly IAppSettings _appSettings;
        private readonly IMvxMessenger _messenger;
        private readonly ISmoothieRecipeDatabaseRepository _databaseRepository;
        private readonly IProgressDialog _progressDialog;
        /// <summary>
        /// Key and done pairs recorded by OnEntryPropertyChanged and drained by StoreProgress, so
        /// changes made while a store runs are not lost.
        /// </summary>
        private readonly Queue<(string entryKey, bool isDone)> _progressChangeQueue = new Queue<(string, bool)>();
        /// <summary>
        /// Set only once handlers are attached to _allData, because both Initialize and
        /// ViewAppeared call RegisterDataPropertyChanged.
        /// </summary>
        private bool _entryPropertyChangedRegistered;
        private MvxSubscriptionToken _subscriptionToken;
        private bool _groupEntries = true;
        /// <summary>
        /// True while a store triggered by an entry change is running; changes arriving then are
        /// only queued.
        /// </summary>
        private bool _alreadyWaitingForUpdate = false;
        private bool _isProgressLoading = false;
        private bool _isProgressStoring = false;
        private SmoothieRecipe[] _allData;
        private bool _isLoaded;
        private string _filter;
        /// <summary>
        /// 0 shows all entries, 1 shows only entries not done, and 2 shows only done entries,
        /// matching the switch in OnSearchCommandExecute.
        /// </summary>
        private int _showDoneIndex;
        private bool _showSettingsPopup;
        private SmoothieRecipe[] _data;
        private MvxCommand _showSettingsCommand;
        private MvxCommand _resetSettingsCommand;
        private MvxCommand _hideSettingsCommand;

        public string Filter
        {
            get => _filter;
            set
            {
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(() => Filter);

                    // Clearing the filter re-runs the search at once so the full list comes back;
                    // a non-empty filter waits for an explicit SearchCommand.
                    if (string.IsNullOrEmpty(_filter))
                    {
                        SearchCommand.Execute();
                    }
                }
            }
        }

        public string TitleDetails
        {
            get
            {
                if (_allData == null)
                {
                    return null;
                }

                // Percentage done, for example 150 recipes with 30 done gives 100 / 150 * 30 =
                // 20.00%; an empty array gives 100 / 0 times 0, which is NaN.
                return string.Format("{0:F2}%", (100f / _allData.Length) * _allData.Count(d => d.IsDone));
            }
        }

        public string ProgressText
        {
            get
            {
                if (_allData == null)
                {
                    return string.Empty;
                }

                var count = _allData.Length;
                // The pad width comes from the total's digit count, so 7 of 150 done becomes "007
                // / 150".
                var digits = count.ToString().Length;

                return string.Format("{0:D" + digits + "} / {1:D" + digits + "}", _allData.Count(d => d.IsDone), count);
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

        public int ShowDoneIndex
        {
            get => _showDoneIndex;
            set
            {
                if (_showDoneIndex == value)
                {
                    return;
                }

                _showDoneIndex = value;
                RaisePropertyChanged(() => ShowDoneIndex);
                // Re-filters without the loading dialog whenever the done filter changes.
                SearchCommand.Execute(false);
            }
        }

        public SmoothieRecipe[] Data
        {
            get => _data;
            private set
            {
                if (Equals(_data, value))
                {
                    return;
                }

                _data = value;
                RaisePropertyChanged(() => Data);
            }
        }

        public MvxCommand<bool> SearchCommand { get; }

        public MvxCommand ShowSettingsCommand
        {
            get => _showSettingsCommand;
            set
            {
                if (Equals(_showSettingsCommand, value))
                {
                    return;
                }

                _showSettingsCommand = value;
                RaisePropertyChanged(() => ShowSettingsCommand);
            }
        }

        public MvxCommand ResetSettingsCommand
        {
            get => _resetSettingsCommand;
            set
            {
                if (Equals(_resetSettingsCommand, value))
                {
                    return;
                }

                _resetSettingsCommand = value;
                RaisePropertyChanged(() => ResetSettingsCommand);
            }
        }

        public MvxCommand HideSettingsCommand
        {
            get => _hideSettingsCommand;
            set
            {
                if (Equals(_hideSettingsCommand, value))
                {
                    return;
                }

                _hideSettingsCommand = value;
                RaisePropertyChanged(() => HideSettingsCommand);
            }
        }

        /// <summary>
        /// Raised by ShowEntry with the matching entry from the full list.
        /// </summary>
        public event ScrollToSmoothieRecipeEntryHandler ScrollToSmoothieRecipesEntry;

        public SmoothieRecipesViewModel(IAppSettings appSettings, IMvxMessenger messenger, IUserDialogs userDialogs, ISmoothieRecipeDatabaseRepository databaseRepository)
        {
            _appSettings = appSettings;
            _messenger = messenger;
            _databaseRepository = databaseRepository;
            // Created hidden and indeterminate; only a search with showLoading set shows it.
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig
            {
                Title = ResourcesAppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false
            });

            SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        public void Init(string entry)
        {
            // The entry is looked up by key in the repository; an empty key passes null, and the
            // returned task is not awaited, so Init returns before the scroll happens.
            var entryOfInterest = string.IsNullOrEmpty(entry) ? null : _databaseRepository.GetFilteredFirst(e => e.Key == entry);
            ShowEntryWhenLoaded(entryOfInterest);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs without being awaited, so Initialize completes before the data exists;
            // _isLoaded marks when this work is done.
            _ = Task.Run(async () =>
              {
                  var showDoneIndexSetting = _appSettings.ChecklistSettings["SmoothieRecipe::ShowDoneIndex"];
                  if (showDoneIndexSetting != null)
                  {
                      // A value that fails to parse leaves 0, meaning show all. The field is
                      // written directly so the setter does not start a search before _allData is
                      // set.
                      int.TryParse(showDoneIndexSetting.ToString(), out int showDoneIndex);
                      _showDoneIndex = showDoneIndex;
                  }

                  _allData = (await _databaseRepository.GetAllAsync()).ToArray();

                  SearchCommand.Execute(true);
                  // Handlers are attached before progress is loaded. The IsDone changes
                  // LoadProgress makes are still queued by the handler, but StoreProgress returns
                  // early while _isProgressLoading is set.
                  RegisterDataPropertyChanged();
                  _isLoaded = true;

                  LoadProgress();
                  ProgressChanged();
              });
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Reloads progress on an external progress event, but only after the initial load,
            // because LoadProgress walks _allData.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
            {
                if (e.Event == AppEvent.OccuredEvent.SmoothieRecipeProgressChanged && _isLoaded)
                {
                    LoadProgress();
                    ProgressChanged();
                }
            });

            // Re-attaches handlers removed by ViewDisappeared; it does nothing while _allData is
            // still null, and Initialize attaches them later.
            RegisterDataPropertyChanged();
        }

        public override void ViewDisappeared()
        {
            UnregisterDataPropertyChanged();

            if (_subscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }

            base.ViewDisappeared();
        }

        public void RegisterDataPropertyChanged()
        {
            if (_entryPropertyChangedRegistered)
            {
                return;
            }

            if (_allData != null)
            {
                // The flag is set only when there is data, so a call made before loading does not
                // block a later subscription.
                _entryPropertyChangedRegistered = true;
                foreach (var entry in _allData)
                {
                    entry.PropertyChanged += OnEntryPropertyChanged;
                }
            }
        }

        public void UnregisterDataPropertyChanged()
        {
            if (!_entryPropertyChangedRegistered)
            {
                return;
            }

            if (_allData != null)
            {
                _entryPropertyChangedRegistered = false;
                foreach (var entry in _allData)
                {
                    entry.PropertyChanged -= OnEntryPropertyChanged;
                }
            }
        }

        internal async Task ShowEntryWhenLoaded(SmoothieRecipe entry)
        {
            do
            {
                // Polls every 200 ms until the background load sets _isLoaded; there is no
                // timeout.
                await Task.Delay(200);
            }
            while (!_isLoaded);

            // Give some time for UI to draw everything
            await Task.Delay(50);

            ShowEntry(entry);
        }

        public void ShowEntry(SmoothieRecipe entry)
        {
            // Matched by Key against the full _allData, not the filtered Data, so an entry hidden
            // by the filter is still raised.
            var entryOfInterest = _allData?.FirstOrDefault(d => d.Key == entry?.Key);

            if (entryOfInterest != null)
            {
                ScrollToSmoothieRecipesEntry?.Invoke(this, entryOfInterest);
            }
        }

        public void ProgressChanged()
        {
            RaisePropertyChanged(() => TitleDetails);
            RaisePropertyChanged(() => ProgressText);

            // With a done filter active, a change in IsDone can move entries in or out of view, so
            // the list is filtered again.
            if (ShowDoneIndex > 0)
            {
                SearchCommand.Execute(false);
            }
        }

        private void OnSearchCommandExecute(bool showLoading)
        {
            try
            {
                if (_allData == null)
                {
                    return;
                }

                // The dialog shows only after the Forms app has loaded and when the caller asks
                // for it; the finally block hides it even on the early return.
                if (FormsApp.ApplicationLoaded && showLoading)
                {
                    _progressDialog.Show();
                }

                var e = _allData.AsEnumerable();

                switch (ShowDoneIndex)
                {
                    case 1:
                        e = e.Where(e => !e.IsDone);
                        break;
                    case 2:
                        e = e.Where(e => e.IsDone);
                        break;
                }

                // The text filter is applied after the done-state filter, and each entry's
                // DoesMatch decides whether it stays.
                Data = e
                    .Where(d => d.DoesMatch(Filter))
                    .ToArray();
            }
            finally
            {
                if (_progressDialog.IsShowing)
                {
                    _progressDialog.Hide();
                }
            }
        }

        private void OnResetSettingsCommandExecute()
        {
            // The field is written directly to avoid the setter's extra search.
            // RaiseAllPropertiesChanged then refreshes the bindings, and hiding the popup saves
            // the 0.
            _showDoneIndex = 0;
            SearchCommand.Execute(false);
            HideSettingsCommand.Execute();
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            var checklistSettings = _appSettings.ChecklistSettings;
            // The dictionary is assigned back so the IAppSettings setter receives the updated
            // settings.
            checklistSettings[$"SmoothieRecipe::ShowDoneIndex"] = ShowDoneIndex;

            _appSettings.ChecklistSettings = checklistSettings;

            ShowSettingsPopup = false;
        }

        private void LoadProgress()
        {
            // Prevent store and load at the same time and therefore messing up entry's isDone state
            if (_isProgressStoring)
            {
                return;
            }

            try
            {
                _isProgressLoading = true;

                // The JSON maps mode to save slot index to recipe key to done flag.
                var progressDictionary = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.SmoothieRecipeProgress);

                var mode = _appSettings.ActiveMode;
                var slotIndex = _appSettings.ActiveSaveSlot;

                IDictionary<string, bool> slotProgress = null;
                if (progressDictionary != null && progressDictionary.ContainsKey(mode))
                {
                    if (progressDictionary[mode]?.ContainsKey(slotIndex) ?? false)
                    {
                        slotProgress = progressDictionary[mode][slotIndex];
                    }
                }

                foreach (var entry in _allData)
                {
                    // Entries whose key is missing from the active mode and slot become not done;
                    // for example, with slot progress { "a": true }, only "a" is marked done.
                    entry.IsDone = slotProgress != null && slotProgress.ContainsKey(entry.Key) && slotProgress[entry.Key];
                }
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        private void StoreProgress()
        {
            // Prevent store and load at the same time and therefore messing up entry's isDone state
            if (_isProgressLoading)
            {
                return;
            }

            try
            {
                _isProgressStoring = true;

                var progressDictionary = new Dictionary<string, bool>();

                // Only done entries are collected here, so not-done keys appear only when they
                // arrive through the queue.
                foreach (var entry in _allData.Where(e => e.IsDone))
                {
                    if (!progressDictionary.ContainsKey(entry.Key))
                    {
                        progressDictionary.Add(entry.Key, entry.IsDone);
                    }
                    else
                    {
                        // Process only until first 'false'
                        if (!progressDictionary[entry.Key])
                        {
                            progressDictionary[entry.Key] = entry.IsDone;
                        }
                    }
                }

                // Process changes since last store
                while (_progressChangeQueue.Any())
                {
                    (string entryKey, bool isDone) = _progressChangeQueue.Dequeue();
                    // Queued changes are applied in arrival order, so the latest change for a key
                    // wins; for example, ("a", true) then ("a", false) stores false.
                    if (progressDictionary.ContainsKey(entryKey))
                    {
                        progressDictionary[entryKey] = isDone;
                    }
                    else
                    {
                        progressDictionary.Add(entryKey, isDone);
                    }
                }

                // The active mode and slot are rewritten only when the stored JSON deserializes to
                // a non-null dictionary; otherwise nothing is written.
                var allProgress = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.SmoothieRecipeProgress);
                if (allProgress != null)
                {
                    var mode = _appSettings.ActiveMode;
                    var slotIndex = _appSettings.ActiveSaveSlot;

                    if (allProgress.ContainsKey(mode))
                    {
                        if (allProgress[mode].ContainsKey(slotIndex))
                        {
                            // Replaces the whole slot, so keys absent from progressDictionary drop
                            // out of storage.
                            allProgress[mode][slotIndex] = progressDictionary;
                        }
                        else
                        {
                            allProgress[mode].Add(slotIndex, progressDictionary);
                        }
                    }
                    else
                    {
                        allProgress.Add(mode, new Dictionary<int, IDictionary<string, bool>> { { slotIndex, progressDictionary } });
                    }

                    var progressJson = JsonConvert.SerializeObject(allProgress);
                    // Stored under the same name that LoadProgress reads back as
                    // SmoothieRecipeProgress.
                    _appSettings.SetProgress("SmoothieRecipeProgress", progressJson);
                }
            }
            finally
            {
                _isProgressStoring = false;
            }
        }

        private async void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SmoothieRecipe.IsDone))
            {
                if (sender is SmoothieRecipe entry)
                {
                    // Every change is queued first, so one arriving during a running store is
                    // still picked up by that store's queue loop or by the next one.
                    _progressChangeQueue.Enqueue((entry.Key, entry.IsDone));
                    if (_alreadyWaitingForUpdate)
                    {
                        return;
                    }

                    try
                    {
                        _alreadyWaitingForUpdate = true;

                        StoreProgress();
                        // Refreshes the percentage and count, and re-filters if a done filter is
                        // active.
                        ProgressChanged();
                    }
                    finally
                    {
                        _alreadyWaitingForUpdate = false;
                    }
                }
            }
        }

        public void Dispose()
        {
            // Disposes the dialog and the messenger subscription token.
            _progressDialog?.Dispose();
            _subscriptionToken?.Dispose();
        }
    }
}
