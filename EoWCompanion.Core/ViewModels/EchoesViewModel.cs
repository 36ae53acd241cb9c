/*
 * Drives a filterable, groupable checklist of echo entries. Initialize loads every entry on a
 * background task, restores the saved filter settings, runs the search and hooks each entry's
 * PropertyChanged. When an entry is ticked, its key and state are queued, and StoreProgress writes
 * the done set plus the queue into JSON keyed by active mode and save slot, also copying
 * map-linked keys into the general progress JSON. LoadProgress reads that structure back at load
 * time or when an EchoProgressChanged message arrives. The _isProgressLoading and
 * _isProgressStoring flags keep loading and storing from triggering each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
  public class EchoesViewModel : MvxViewModel, IDisposable, IProgressEventViewModel
  {
    private readonly IAppSettings _appSettings;
    private readonly IMvxMessenger _messenger;
    private readonly IEchoEntryDatabaseRepository _databaseRepository;
    private readonly IProgressDialog _progressDialog;
    /// <summary>
    /// Holds key/done pairs from entry changes that have not been written yet. StoreProgress drains
    /// the queue after taking its done-set snapshot, so the queued changes win over the snapshot.
    /// </summary>
    private readonly Queue<(string, bool)> _progressChangeQueue = new Queue<(string, bool)>();

    private bool _entryPropertyChangedRegistered;
    private MvxSubscriptionToken _subscriptionToken;
    /// <summary>
    /// True while one OnEntryPropertyChanged call is waiting to store. Later changes only enqueue
    /// and return, so a burst of ticks ends in a single store.
    /// </summary>
    private bool _alreadyWaitingForUpdate;
    private bool _isProgressLoading;
    private bool _isProgressStoring;

    public string Filter
    {
      get => _filter;
      set
      {
        if (_filter != value)
        {
          _filter = value;

          RaisePropertyChanged(nameof(Filter));
          // Clearing the text reruns the search at once so the full list comes back.
          if (String.IsNullOrEmpty(_filter))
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
        if (_allData == null) return null;
        // Gives the done share with two decimals. For example, 40 of 160 done gives 100/160*40 =
        // 25, shown as "25.00%".
        return $"{100f / _allData.Length * _allData.Count(d => d.IsDone):F2}%";
      }
    }
    public string ProgressText
    {
      get
      {
        if (_allData == null) return String.Empty;
        int dataCount = _allData.Length;
        // Pads both numbers to the digit count of the total. With 7 of 120 done, the format
        // becomes "{0:D3} / {1:D3}" and the text reads "007 / 120"; the doubled braces stay
        // literal braces in the format string.
        int length = dataCount.ToString().Length;
        return $"{{0:D{length}}} / {{1:D{length}}}".FormatWith(_allData.Count(d => d.IsDone), dataCount);
      }
    }

    public bool ShowSettingsPopup
    {
      get => _showSettingsPopup;
      private set
      {
        if (_showSettingsPopup == value) return;

        _showSettingsPopup = value;
        RaisePropertyChanged(nameof(ShowSettingsPopup));
      }
    }

    private bool _groupEntries = true;

    public int ShowDoneIndex
    {
      get => _showDoneIndex;
      set
      {
        if (_showDoneIndex == value) return;

        _showDoneIndex = value;
        RaisePropertyChanged(nameof(ShowDoneIndex));
        // Reruns the search without the loading dialog so the list matches the new done filter.
        SearchCommand.Execute(false);
      }
    }

    public bool GroupEntries
    {
      get => _groupEntries;
      set
      {
        if (_groupEntries == value) return;

        _groupEntries = value;
        RaisePropertyChanged(nameof(GroupEntries));
      }
    }

    public EchoEntry[] UngroupedData
    {
      get => _ungroupedData;
      private set
      {
        // Arrays compare by reference, so every new search result raises the notification.
        if (Object.Equals(_ungroupedData, value)) return;

        _ungroupedData = value;
        RaisePropertyChanged(nameof(UngroupedData));
      }
    }

    public EchoEntryGroup[] Data
    {
      get => _data;
      private set
      {
        if (Object.Equals(_data, value)) return;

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
        if (Object.Equals(_showSettingsCommand, value)) return;

        _showSettingsCommand = value;
        RaisePropertyChanged(nameof(ShowSettingsCommand));
      }
    }

    public MvxCommand ResetSettingsCommand
    {
      get => _resetSettingsCommand;
      set
      {
        if (Object.Equals(_resetSettingsCommand, value)) return;

        _resetSettingsCommand = value;
        RaisePropertyChanged(nameof(ResetSettingsCommand));
      }
    }

    public MvxCommand HideSettingsCommand
    {
      get => _hideSettingsCommand;
      set
      {
        if (Object.Equals(_hideSettingsCommand, value)) return;

        _hideSettingsCommand = value;
        RaisePropertyChanged(nameof(HideSettingsCommand));
      }
    }

    public event ScrollToEchoEntryHandler ScrollToEchoesEntry;

    public EchoesViewModel(IAppSettings appSettings, IMvxMessenger messenger, IUserDialogs userDialogs, IEchoEntryDatabaseRepository databaseRepository)
    {
      _appSettings = appSettings;
      _messenger = messenger;
      _databaseRepository = databaseRepository;
      _progressDialog = userDialogs.Progress(new ProgressDialogConfig
      {
        Title = AppResources.ProgressDialog_Loading,
        IsDeterministic = false,
        AutoShow = false
      });

      SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);
      ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
      ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
      HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
    }

    /// <summary>
    /// Resolves the key passed in by navigation to an entry and returns at once. The scroll to that
    /// entry happens later, after loading has finished.
    /// </summary>
    public void Init(string entry)
    {
      EchoEntry entryToShow = !String.IsNullOrEmpty(entry) ?
          _databaseRepository.GetFilteredFirst(e => e.Key == entry) :
          null;

      ShowEntryWhenLoaded(entryToShow);
    }

    public override async Task Initialize()
    {
      await base.Initialize();

      // This block runs on a task that Initialize does not await, so Initialize returns before the
      // data exists. _isLoaded marks when loading is complete, for ShowEntryWhenLoaded and the
      // messenger handler.
      Task.Run(async () =>
      {
        // These lines write the backing fields directly, so no search or notification runs yet. A
        // value that fails to parse sets 0 or false, as TryParse does.
        if (_appSettings.ChecklistSettings["Echo::ShowDoneIndex"] is var sdindex && sdindex != null)
        {
          Int32.TryParse(sdindex.ToString(), out _showDoneIndex);
        }
        if (_appSettings.ChecklistSettings["Echo::GroupEntries"] is var group && group != null)
        {
          Boolean.TryParse(group.ToString(), out _groupEntries);
        }

        _allData = (await _databaseRepository.GetAllAsync()).ToArray();

        // Passing true shows the loading dialog during the first filter, but only once the app has
        // loaded.
        SearchCommand.Execute(true);

        // Entries are hooked here as well because ViewAppeared can run before _allData exists. The
        // registered flag prevents subscribing twice.
        RegisterDataPropertyChanged();

        _isLoaded = true;

        LoadProgress();
        ProgressChanged();
      });
    }

    public override void ViewAppeared()
    {
      base.ViewAppeared();

      // The strong reference keeps the handler alive until ViewDisappeared unsubscribes. Checking
      // _isLoaded avoids reading _allData before it has been loaded.
      _subscriptionToken = _messenger.Subscribe<AppEvent>(e =>
      {
        if (e.Event == AppEvent.OccuredEvent.EchoProgressChanged && _isLoaded)
        {
          LoadProgress();
          ProgressChanged();
        }
      }, MvxReference.Strong);

      RegisterDataPropertyChanged();
    }

    public override void ViewDisappeared()
    {
      // While the view is hidden, entry changes are not stored from this view model.
      UnregisterDataPropertyChanged();

      if (_subscriptionToken is object)
      {
        _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
        _subscriptionToken = null;
      }

      base.ViewDisappeared();
    }

    public void RegisterDataPropertyChanged()
    {
      if (_entryPropertyChangedRegistered) return;

      if (_allData != null)
      {
        _entryPropertyChangedRegistered = true;
        foreach (EchoEntry progress in _allData)
        {
          progress.PropertyChanged += OnEntryPropertyChanged;
        }
      }
    }

    public void UnregisterDataPropertyChanged()
    {
      if (!_entryPropertyChangedRegistered) return;

      if (_allData != null)
      {
        _entryPropertyChangedRegistered = false;

        foreach (EchoEntry progress in _allData)
        {
          progress.PropertyChanged -= OnEntryPropertyChanged;
        }
      }
    }

    internal async Task ShowEntryWhenLoaded(EchoEntry entry)
    {
      // Polls every 200 ms, at least once, until the background load sets _isLoaded.
      do { await Task.Delay(200); }
      while (!_isLoaded);

      await Task.Delay(50);
      ShowEntry(entry);
    }

    public void ShowEntry(EchoEntry entry)
    {
      // Looks the entry up by key in _allData so the scroll targets the instance shown in the
      // list. A null entry or an unknown key raises no event.
      var foundEntry = _allData?.FirstOrDefault(d => d.Key == entry?.Key);
      if (foundEntry is { })
      {
        ScrollToEchoesEntry?.Invoke(this, foundEntry);
      }
    }

    public void ProgressChanged()
    {
      RaisePropertyChanged(nameof(TitleDetails));
      RaisePropertyChanged(nameof(ProgressText));
      // When the list is filtered by done state, a tick can move an entry in or out of view, so
      // the search reruns.
      if (ShowDoneIndex > 0)
      {
        SearchCommand.Execute(false);
      }
    }

    private bool _isLoaded;
    private string _filter;
    private int _showDoneIndex;
    private EchoEntry[] _allData;
    private bool _showSettingsPopup;
    private EchoEntry[] _ungroupedData;
    private EchoEntryGroup[] _data;
    private MvxCommand _showSettingsCommand;
    private MvxCommand _resetSettingsCommand;
    private MvxCommand _hideSettingsCommand;

    /// <summary>
    /// Filters first by done state (1 keeps undone, 2 keeps done, any other value keeps all), then
    /// by text through DoesMatch, then groups the result by Type. For example, index 1 with 10
    /// entries, 3 of them done, leaves 7 before the text filter. The finally hides the dialog even
    /// if filtering throws.
    /// </summary>
    private void OnSearchCommandExecute(bool showLoading)
    {
      if (_allData == null) return;

      try
      {
        if (FormsApp.ApplicationLoaded && showLoading)
        {
          _progressDialog.Show();
        }

        IEnumerable<EchoEntry> result = _allData.AsEnumerable();
        switch (ShowDoneIndex)
        {
          case 1: // Only undone
            result = result.Where(e => !e.IsDone);
            break;
          case 2: // Only done
            result = result.Where(e => e.IsDone);
            break;
          case 0:
          default: // Show all
            break;
        }

        UngroupedData = result
            .Where(d => d.DoesMatch(Filter))
            .ToArray();
        Data = GroupData(UngroupedData).ToArray();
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
      // Writing the field skips the ShowDoneIndex setter, so the explicit search and
      // RaiseAllPropertiesChanged below cover the refresh.
      _showDoneIndex = 0;
      GroupEntries = true;
      SearchCommand.Execute(false);

      // Hiding the popup also saves the reset values to settings.
      HideSettingsCommand.Execute();
      this.RaiseAllPropertiesChanged();
    }

    private void OnHideSettingsCommandExecute()
    {
      // The dictionary is assigned back so that the ChecklistSettings setter runs with the updated
      // values.
      SafeDictionary<String, Object> tempSettings = _appSettings.ChecklistSettings;
      tempSettings["Echo::ShowDoneIndex"] = ShowDoneIndex;
      tempSettings["Echo::GroupEntries"] = GroupEntries;
      _appSettings.ChecklistSettings = tempSettings;

      ShowSettingsPopup = false;
    }

    /// <summary>
    /// GroupBy keeps groups in the order each Type first appears, and keeps entries in input order.
    /// The method is lazy, and the caller's ToArray builds the groups.
    /// </summary>
    private IEnumerable<EchoEntryGroup> GroupData(IEnumerable<EchoEntry> data)
    {
      foreach (IGrouping<string, EchoEntry> group in data.GroupBy(e => e.Type))
      {
        var list = new EchoEntryGroup();
        foreach (EchoEntry entry in group)
        {
          list.Add(entry);
        }

        yield return list;
      }
    }

    private void LoadProgress()
    {
      // Setting IsDone below raises PropertyChanged, whose handler calls StoreProgress. The
      // loading flag makes that store return at once instead of writing back half-loaded data.
      if (_isProgressStoring) return;

      try
      {
        _isProgressLoading = true;

        // The stored JSON maps mode to save slot to entry key to done. If the active mode and slot
        // exist, entries missing from them become undone. If either is absent, entries keep their
        // current states.
        var progress = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.EchoProgress);
        var activeMode = _appSettings.ActiveMode;
        var activeSlot = _appSettings.ActiveSaveSlot;

        if (progress is object && progress.ContainsKey(activeMode))
        {
          if (progress[activeMode]?.ContainsKey(activeSlot) ?? false)
          {
            foreach (EchoEntry echo in _allData)
            {
              echo.IsDone = progress[activeMode][activeSlot].ContainsKey(echo.Key) &&
                  progress[activeMode][activeSlot][echo.Key];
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
      // Skips storing while LoadProgress is assigning IsDone values.
      if (_isProgressLoading) return;

      try
      {
        _isProgressStoring = true;
        Dictionary<string, bool> progress = new Dictionary<string, bool>();
        // The snapshot starts from done entries only, so undone keys reach the slot only through
        // the queue. The written slot replaces the stored one. For example, with A done, B undone
        // and a queue of (B,false),(C,true), the slot becomes {A:true, B:false, C:true}.
        foreach (var entry in _allData.Where(e => e.IsDone))
        {
          if (!progress.ContainsKey(entry.Key))
          {
            progress.Add(entry.Key, entry.IsDone);
          }
          else if (!progress[entry.Key])
          {
            // Double entry in dictionary, but it's marked as undone atm., so overwrite it
            progress[entry.Key] = entry.IsDone;
          }
        }

        // Queued changes apply in arrival order, so the last change for a key wins.
        while (_progressChangeQueue.Any())
        {
          (string key, bool isDone) = _progressChangeQueue.Dequeue();

          if (progress.ContainsKey(key))
          {
            progress[key] = isDone;
          }
          else
          {
            progress.Add(key, isDone);
          }
        }

        var storage = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.EchoProgress);
        var activeMode = _appSettings.ActiveMode;
        var activeSlot = _appSettings.ActiveSaveSlot;

        // When the stored JSON deserializes to null, nothing is written or copied to the map
        // progress.
        if (storage is object)
        {
          if (storage.ContainsKey(activeMode))
          {
            if (storage[activeMode].ContainsKey(activeSlot))
            {
              storage[activeMode][activeSlot] = progress;
            }
            else
            {
              storage[activeMode].Add(activeSlot, progress);
            }
          }
          else
          {
            storage.Add(activeMode, new Dictionary<int, IDictionary<string, bool>>() { { activeSlot, progress } });
          }

          String json = JsonConvert.SerializeObject(storage);
          _appSettings.SetProgress("EchoProgress", json);

          // Also set map entry progress
          SetMapEntryProgressForEchoes();
        }
      }
      finally
      {
        _isProgressStoring = false;
      }
    }

    /// <summary>
    /// Maps each echo that has a MapEntryKey to its done state. When several echoes share one key,
    /// the result is true if any of them is done, because a false value gets overwritten and a true
    /// one is kept. For example, undone then done gives true, and done then undone also stays true.
    /// </summary>
    private void SetMapEntryProgressForEchoes()
    {
      Dictionary<string, bool> progress = new Dictionary<string, bool>();
      foreach (var entry in _allData.Where(e => !String.IsNullOrEmpty(e.MapEntryKey)))
      {
        if (!progress.ContainsKey(entry.MapEntryKey))
        {
          progress.Add(entry.MapEntryKey, entry.IsDone);
        }
        else if (!progress[entry.MapEntryKey])
        {
          // Double entry in dictionary, but it's marked as undone atm., so overwrite it
          progress[entry.MapEntryKey] = entry.IsDone;
        }
      }

      var storage = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_appSettings.Progress);
      var activeMode = _appSettings.ActiveMode;
      var activeSlot = _appSettings.ActiveSaveSlot;

      if (storage is object)
      {
        if (storage.ContainsKey(activeMode))
        {
          if (storage[activeMode].ContainsKey(activeSlot))
          {
            // Unlike StoreProgress, this merges key by key into the existing slot, keeping keys in
            // the general progress that no echo maps to.
            foreach (var kvp in progress)
            {
              if (storage[activeMode][activeSlot].ContainsKey(kvp.Key))
              {
                storage[activeMode][activeSlot][kvp.Key] = kvp.Value;
              }
              else
              {
                storage[activeMode][activeSlot].Add(kvp.Key, kvp.Value);
              }
            }
          }
          else
          {
            storage[activeMode].Add(activeSlot, progress);
          }
        }
        else
        {
          storage.Add(activeMode, new Dictionary<int, IDictionary<string, bool>>() { { activeSlot, progress } });
        }

        String json = JsonConvert.SerializeObject(storage, new BooleanJsonConverter());
        _appSettings.SetProgress("Progress", json);
      }
    }

    /// <summary>
    /// Only IsDone changes are handled. The first change in a burst polls every 200 ms while
    /// ProgressBaseGroup&lt;EchoEntry&gt;.IsChangingChilds is set, so a group toggling its children
    /// is stored once after all of them have changed. The texts are then refreshed.
    /// </summary>
    private async void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(EchoEntry.IsDone) && sender is EchoEntry progress)
      {
        _progressChangeQueue.Enqueue((progress.Key, progress.IsDone));

        if (_alreadyWaitingForUpdate)
        {
          return;
        }

        try
        {
          _alreadyWaitingForUpdate = true;

          while (ProgressBaseGroup<EchoEntry>.IsChangingChilds) { await Task.Delay(200); }

          StoreProgress();
          ProgressChanged();
        }
        finally
        {
          _alreadyWaitingForUpdate = false;
        }
      }
    }

    public void Dispose()
    {
      _progressDialog?.Dispose();
      _subscriptionToken?.Dispose();
    }
  }
}
