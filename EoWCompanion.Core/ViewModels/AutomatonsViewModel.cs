/*
 * Presents the automaton checklist. A background task loads every automaton from the repository,
 * and SearchCommand narrows that full list into Data by the saved done-state choice and the text
 * filter. Done flags for automatons and their echo parts are read from JSON progress settings,
 * keyed by mode, then save slot, then entry key. Changes to an automaton's IsDone are queued and
 * written back into the automaton progress for the active mode and slot. The flags
 * _isProgressLoading and _isProgressStoring stop a load and a store from running inside each
 * other. Messenger progress events reload the flags, and commands open the map, echo or item
 * pages.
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
using Newtonsoft.Json;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;

namespace EoWCompanion.Core.ViewModels
{
    public class AutomatonsViewModel : MvxViewModel, IDisposable, IProgressEventViewModel
    {
        private readonly IAppSettings _appSettings;
        private readonly IMvxMessenger _messenger;
        private readonly IAutomatonsDatabaseRepository _databaseRepository;
        private readonly IMvxNavigationService _navigationService;
        private readonly IProgressDialog _progressDialog;

        /// <summary>
        /// Guards RegisterDataPropertyChanged and UnregisterDataPropertyChanged so the entry
        /// handler is not attached twice to the same entries; it only turns true once _allData
        /// exists.
        /// </summary>
        private bool _entryPropertyChangedRegistered;
        private MvxSubscriptionToken _subscriptionToken;
        /// <summary>
        /// Set while OnEntryPropertyChanged runs a store; changes arriving meanwhile are only
        /// queued.
        /// </summary>
        private bool _alreadyWaitingForUpdate;

        /// <summary>
        /// Key and new IsDone value of each changed automaton, in arrival order; StoreProgress
        /// drains it and lets later values overwrite earlier ones for the same key.
        /// </summary>
        private readonly Queue<(string key, bool value)> _progressChangeQueue = new Queue<(string key, bool value)>();
        /// <summary>
        /// This flag and the next make LoadProgress, LoadChildProgress and StoreProgress skip
        /// themselves while the other side is running.
        /// </summary>
        private bool _isProgressLoading;
        private bool _isProgressStoring;
        private bool _groupEntries = true;
        /// <summary>
        /// Full loaded list, while Data holds the filtered subset shown; null until the background
        /// load in Initialize finishes.
        /// </summary>
        private Automaton[] _allData;

        /// <summary>
        /// Set after data load and handler registration, just before the first progress load;
        /// messenger events and ShowEntryWhenLoaded wait for it.
        /// </summary>
        private bool _isLoaded;
        private string _filter;

        public string Filter
        {
            get => _filter;
            set
            {
                // Clearing the filter re-runs the search at once so the full list returns; a
                // non-empty filter only applies on the next explicit SearchCommand.
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(() => Filter);

                    if (string.IsNullOrEmpty(_filter))
                    {
                        SearchCommand.Execute();
                    }
                }
            }
        }

        /// <summary>
        /// Percent done with two decimals, e.g. 10 of 40 done gives 100 / 40 * 10 = 25.00%; null
        /// before data is loaded.
        /// </summary>
        public string TitleDetails => _allData is null
            ? null
            : $"{100f / _allData.Length * _allData.Count(d => d.IsDone):F2}%";

        public string ProgressText
        {
            get
            {
                if (_allData is null)
                {
                    return string.Empty;
                }

                // Both numbers are zero-padded to the digit count of the total so the text keeps
                // its width, e.g. 7 of 120 gives 007 / 120.
                var all = _allData.Length;
                var digits = all.ToString().Length;
                return string.Format($"{{0:D{digits}}} / {{1:D{digits}}}",
                    _allData.Count(d => d.IsDone), all);
            }
        }

        private bool _showSettingsPopup;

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

        private int _showDoneIndex;

        /// <summary>
        /// 0 shows all entries, 1 only those not done, 2 only done ones, as applied in
        /// OnSearchCommandExecute; changing it re-runs the search without the loading dialog.
        /// </summary>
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
                SearchCommand.Execute(false);
            }
        }

        private Automaton[] _data;

        public Automaton[] Data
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

        public MvxAsyncCommand<MapEntry> NavigateToMapCommand { get; }

        public MvxAsyncCommand<IAutomatonPart> NavigateToAutomatonPartCommand { get; }

        private MvxCommand _showSettingsCommand;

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

        private MvxCommand _resetSettingsCommand;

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

        private MvxCommand _hideSettingsCommand;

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
        /// Raised by ShowEntry with the matching instance from _allData so the view can scroll to
        /// it.
        /// </summary>
        public event ScrollToAutomatonHandler ScrollToAutomatonsEntry;

        public AutomatonsViewModel(IAppSettings appSettings, IMvxMessenger messenger, IUserDialogs userDialogs, IAutomatonsDatabaseRepository databaseRepository, IMvxNavigationService navigationService)
        {
            _appSettings = appSettings;
            _messenger = messenger;
            _databaseRepository = databaseRepository;
            _navigationService = navigationService;

            // One progress dialog, non-deterministic and not auto-shown, is reused by every search
            // that asks for it.
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig { Title = Resources.AppResources.ProgressDialog_Loading, IsDeterministic = false, AutoShow = false });

            SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);
            NavigateToMapCommand = new MvxAsyncCommand<MapEntry>(OnNavigateToMapCommandExecute);
            NavigateToAutomatonPartCommand = new MvxAsyncCommand<IAutomatonPart>(OnNavigateToAutomatonPartCommandExecute);
            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        /// <summary>
        /// Resolves the entry by key (null for an empty key) and starts ShowEntryWhenLoaded without
        /// awaiting it, so this returns immediately and the scroll is requested after loading
        /// completes.
        /// </summary>
        public void Init(string entry)
        {
            var matchingEntry = !string.IsNullOrEmpty(entry)
                ? _databaseRepository.GetFilteredFirst(e => e.Key == entry)
                : null;
            ShowEntryWhenLoaded(matchingEntry);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The load runs as an unawaited background task, so Initialize completes before data
            // exists; _isLoaded signals when it is done.
            _ = Task.Run(async () =>
            {
                // The saved choice is written to the field directly, bypassing the setter, so no
                // search runs until the explicit SearchCommand.Execute(true) below, which also
                // allows the loading dialog.
                var raw = _appSettings.ChecklistSettings["Automaton::ShowDoneIndex"];
                if (raw != null)
                {
                    int.TryParse(raw.ToString(), out _showDoneIndex);
                }

                _allData = (await _databaseRepository.GetAllAsync()).ToArray();
                SearchCommand.Execute(true);

                // Handlers are attached before the progress load, so any IsDone notifications
                // raised by LoadProgress reach OnEntryPropertyChanged; StoreProgress then returns
                // early because the loading flag is set, and those changes stay queued for the
                // next store.
                RegisterDataPropertyChanged();

                // Set before loading progress so messenger events arriving from here on also
                // reload it.
                _isLoaded = true;
                LoadProgress();
                LoadChildProgress();
                ProgressChanged();
            });
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // A strong reference keeps the handler alive while subscribed; the token is released
            // in ViewDisappeared.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
            {
                if (e.Event == AppEvent.OccuredEvent.AutomatonProgressChanged && _isLoaded)
                {
                    LoadProgress();
                    LoadChildProgress();
                    ProgressChanged();
                }
            }, MvxReference.Strong);

            // Re-attaches entry handlers after a previous ViewDisappeared; before data is loaded
            // this is a no-op and Initialize registers them instead.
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

            // The flag is only set when data exists, so an early call leaves it false and a later
            // call can still register.
            if (_allData != null)
            {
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

        /// <summary>
        /// Polls every 200 ms until the background load sets _isLoaded, then waits 50 ms more, so
        /// the scroll is requested at least 250 ms after the call.
        /// </summary>
        internal async Task ShowEntryWhenLoaded(Automaton entry)
        {
            do
            {
                await Task.Delay(200);
            } while (!_isLoaded);
            await Task.Delay(50);

            ShowEntry(entry);
        }

        public void ShowEntry(Automaton entry)
        {
            // Matches by key against the loaded list, not by reference; with no data or no match,
            // nothing is raised.
            var match = _allData?.FirstOrDefault(d => d.Key == entry?.Key);
            if (match != null)
            {
                ScrollToAutomatonsEntry?.Invoke(this, match);
            }
        }

        public void ProgressChanged()
        {
            RaisePropertyChanged(nameof(TitleDetails));
            RaisePropertyChanged(nameof(ProgressText));

            // When the list is filtered by done state, a progress change can move entries in or
            // out of the filter, so the search is re-run.
            if (ShowDoneIndex > 0)
            {
                SearchCommand.Execute(false);
            }
        }

        private void OnSearchCommandExecute(bool showLoading)
        {
            try
            {
                // The dialog appears only when the app has finished loading and the caller asked
                // for it; the finally block hides it even if filtering throws.
                if (FormsApp.ApplicationLoaded && showLoading)
                {
                    _progressDialog.Show();
                }

                // Before loading, the result is an empty array rather than null.
                var data = (_allData ?? Array.Empty<Automaton>()).AsEnumerable();

                switch (ShowDoneIndex)
                {
                    case 1:
                        data = data.Where(e => !e.IsDone);
                        break;
                    case 2:
                        data = data.Where(e => e.IsDone);
                        break;
                }

                // Text matching is left to each entry's DoesMatch, applied after the done-state
                // filter.
                Data = data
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

        private async Task OnNavigateToMapCommandExecute(MapEntry entry)
        {
            // After navigating, polls the static MapViewModel.IsLoaded every 250 ms, then waits
            // 250 ms more before asking the active map view model to show the entry.
            await _navigationService.Navigate<MapViewModel, string>(entry.Map);

            do
            {
                await Task.Delay(250);
            } while (!MapViewModel.IsLoaded);
            await Task.Delay(250);

            var currentMapViewModel = FormsApp.GetCurrentActiveViewModel<MapViewModel>();
            if (currentMapViewModel != null)
            {
                await currentMapViewModel.ShowEntryAsync(entry, true, true);
            }
        }

        private async Task OnNavigateToAutomatonPartCommandExecute(IAutomatonPart part)
        {
            // The two checks are independent; a part that is neither EchoEntry nor ItemEntry
            // causes no navigation.
            if (part is EchoEntry)
            {
                await _navigationService.Navigate($"mvx://echoes/?entry={part.Key}");
            }

            if (part is ItemEntry)
            {
                await _navigationService.Navigate($"mvx://items/?entry={part.Key}");
            }
        }

        private void OnResetSettingsCommandExecute()
        {
            // The field is reset directly, so the search, the saving of 0 through
            // HideSettingsCommand and the full property refresh that updates ShowDoneIndex
            // bindings are all done explicitly.
            _showDoneIndex = 0;
            SearchCommand.Execute(false);

            HideSettingsCommand.Execute();
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            // Reads the settings dictionary, updates the done-state choice and assigns the
            // dictionary back through the property.
            var settings = _appSettings.ChecklistSettings;
            settings["Automaton::ShowDoneIndex"] = ShowDoneIndex;
            _appSettings.ChecklistSettings = settings;

            ShowSettingsPopup = false;
        }

        private void LoadProgress()
        {
            // Skipped while StoreProgress is running.
            if (_isProgressStoring)
            {
                return;
            }

            try
            {
                _isProgressLoading = true;

                // Stored shape is mode, then save slot, then entry key to done flag. If the mode
                // or slot is missing nothing changes; otherwise each automaton becomes done only
                // if its key is present with true, so absent keys reset to not done.
                var progress =
                    JsonConvert
                        .DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.AutomatonProgress);
                var activeMode = _appSettings.ActiveMode;
                var activeSaveSlot = _appSettings.ActiveSaveSlot;

                if (progress != null && progress.ContainsKey(activeMode))
                {
                    if (progress[activeMode]?.ContainsKey(activeSaveSlot) ?? false)
                    {
                        foreach (var automatonEntry in _allData)
                        {
                            automatonEntry.IsDone = progress[activeMode][activeSaveSlot].ContainsKey(automatonEntry.Key) &&
                                progress[activeMode][activeSaveSlot][automatonEntry.Key];
                        }
                    }
                }
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        private void LoadChildProgress()
        {
            if (_isProgressStoring)
            {
                return;
            }

            try
            {
                _isProgressLoading = true;

                // Same lookup as LoadProgress but from the echo progress, applied only to
                // EchoEntry parts; other part types keep their flags.
                var progress =
                    JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.EchoProgress);
                var activeMode = _appSettings.ActiveMode;
                var activeSaveSlot = _appSettings.ActiveSaveSlot;

                if (progress != null && progress.ContainsKey(activeMode))
                {
                    if (progress[activeMode]?.ContainsKey(activeSaveSlot) ?? false)
                    {
                        foreach (var automatonEntry in _allData)
                        {
                            foreach (var item in automatonEntry.AutomatonParts)
                            {
                                if (item is EchoEntry echoEntry)
                                {
                                    echoEntry.IsDone = progress[activeMode][activeSaveSlot].ContainsKey(item.Key) && progress[activeMode][activeSaveSlot][item.Key];
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        private void StoreProgress()
        {
            // Skipped while a load is setting flags, leaving queued changes for a later store.
            if (_isProgressLoading)
            {
                return;
            }

            try
            {
                _isProgressStoring = true;

                // Starts from every automaton currently done, so the saved slot is rebuilt from
                // the full list rather than patched; duplicate keys keep a single entry.
                var progress = new Dictionary<string, bool>();

                foreach (var checkableEntry in _allData.Where(e => e.IsDone))
                {
                    if (!progress.ContainsKey(checkableEntry.Key))
                    {
                        progress.Add(checkableEntry.Key, checkableEntry.IsDone);
                    }
                    else if (!progress[checkableEntry.Key])
                    {
                        progress[checkableEntry.Key] = checkableEntry.IsDone;
                    }
                }
                // Queued changes are applied in order on top, so the last queued value for a key
                // wins and false is stored explicitly, e.g. done set {A} with queue (B, true), (B,
                // false) saves {A: true, B: false}.
                while (_progressChangeQueue.Any())
                {
                    var changedEntry = _progressChangeQueue.Dequeue();
                    if (progress.ContainsKey(changedEntry.key))
                    {
                        progress[changedEntry.key] = changedEntry.value;
                    }
                    else
                    {
                        progress.Add(changedEntry.key, changedEntry.value);
                    }
                }

                // Only the active mode and slot are replaced inside the stored structure; other
                // modes and slots are kept. If the stored text deserializes to null, nothing is
                // written, though the queue has already been drained.
                var automatonProgress =
                    JsonConvert
                        .DeserializeObject<
                            IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(
                            _appSettings.AutomatonProgress);
                var activeMode = _appSettings.ActiveMode;
                var activeSaveSlot = _appSettings.ActiveSaveSlot;

                if (automatonProgress != null)
                {
                    if (automatonProgress.ContainsKey(activeMode))
                    {
                        if (automatonProgress[activeMode].ContainsKey(activeSaveSlot))
                        {
                            automatonProgress[activeMode][activeSaveSlot] = progress;
                        }
                        else
                        {
                            automatonProgress[activeMode].Add(activeSaveSlot, progress);
                        }
                    }
                    else
                    {
                        automatonProgress.Add(activeMode,
                            new Dictionary<int, IDictionary<string, bool>> { { activeSaveSlot, progress } });
                    }

                    var serializedAutomatonProgress = JsonConvert.SerializeObject(automatonProgress);
                    _appSettings.SetProgress("AutomatonProgress", serializedAutomatonProgress);
                }
            }
            finally
            {
                _isProgressStoring = false;
            }
        }

        private void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every IsDone change is queued; only the outermost call stores and refreshes, and
            // changes arriving while it runs wait for a later store.
            if (e.PropertyName == nameof(Automaton.IsDone))
            {
                if (sender is Automaton entry)
                {
                    _progressChangeQueue.Enqueue((entry.Key, entry.IsDone));

                    if (_alreadyWaitingForUpdate)
                    {
                        return;
                    }

                    try
                    {
                        _alreadyWaitingForUpdate = true;

                        StoreProgress();
                        ProgressChanged();
                    }
                    finally
                    {
                        _alreadyWaitingForUpdate = false;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the dialog and the messenger token; entry handlers are detached in
        /// ViewDisappeared, not here.
        /// </summary>
        public void Dispose()
        {
            _progressDialog?.Dispose();
            _subscriptionToken?.Dispose();
        }
    }
}
