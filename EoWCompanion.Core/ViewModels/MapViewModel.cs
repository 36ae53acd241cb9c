/*
 * Drives the interactive game map screen. It works out which map to show, loads that map's
 * entries, lines, labels and markers from the repositories, filters them by the user's saved
 * filter settings, and exposes the results as bindable arrays and commands. Control runs from
 * Init/Prepare, which picks the map on a background task, to ViewAppeared, which awaits that task
 * and loads the data; later map changes go through NavigateToMap, and every path ends in
 * SetEssentialData and UpdateMapEntries. IsDone changes on entries are caught by PropertyChanged
 * handlers and written into the per-mode, per-save-slot progress JSON kept in IAppSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using NLog;
using NetTopologySuite.Geometries;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
  /// <summary>
  /// Receives the requested map key as its navigation parameter through Prepare. An optional
  /// deep-link data string arrives through Init.
  /// </summary>
  public class MapViewModel : MvxViewModel<string>, IDisposable, IProgressEventViewModel
  {
    #region Backing Values

    private readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

    private readonly IAppSettings _settings;
    private readonly IUserDialogs _userDialogs;
    private readonly IMvxMessenger _messenger;
    private readonly IMvxNavigationService _navigationService;

    private readonly DependencyServices.ISQLiteService _databaseService;

    /// <summary>
    /// The entry repository also stores and removes user-created entries. The line repository is
    /// told the current map before lines are read; the other repositories are only queried.
    /// </summary>
    private readonly IModeDatabaseRepository _modeDatabaseRepository;
    private readonly IMapEntryDatabaseRepository _mapEntryDatabaseRepository;
    private readonly IMapLineDatabaseRepository _mapLineDatabaseRepository;
    private readonly IMapLabelDatabaseRepository _mapLabelDatabaseRepository;
    private readonly IMapMarkerDatabaseRepository _mapMarkerDatabaseRepository;
    private readonly IMapDatabaseRepository _mapDatabaseRepository;
    private readonly IMapFilterGroupingDatabaseRepository _mapFilterGroupingDatabaseRepository;
    private readonly IRegionFilterDatabaseRepository _regionFilterDatabaseRepository;
    private readonly ICollectableGroupsDatabaseRepository _collectableGroupsDatabaseRepository;
    private readonly ICollectableGroupsDisplayDatabaseRepository _collectableGroupsDisplayDatabaseRepository;

    /// <summary>
    /// Guard flags that keep OnEntryPropertyChanged from being attached twice, either to MapEntries
    /// or to a SelectedEntry that is not part of MapEntries. The register and unregister helpers
    /// flip them.
    /// </summary>
    private bool _entryPropertyChangedRegistered;
    private bool _selectedEntryEventRegistered;

    /// <summary>
    /// Counts handled IsDone changes. Every tenth one forces a GC.Collect and resets the counter to
    /// zero, so this byte never gets above ten.
    /// </summary>
    private byte _progressStateChangeCounter;
    private string _selectedMap;
    private string _filter;
    /// <summary>
    /// Set by FilterMapEntries when search_filter narrowed the entries. When Filter is later
    /// cleared, this flag tells it that a full reload is needed to bring the other entries back.
    /// </summary>
    private bool _mapEntriesFilteredFromSearch;
    /// <summary>
    /// Full set of filter groupings for the current map, with stored setting values applied;
    /// FilterMapEntries reads it. The trimmed list shown in the popup lives in
    /// _displayedMapFilterGroupings and shares its entry objects.
    /// </summary>
    private MapFilterGrouping[] _mapFilterGroupings;

    private string _title = AppResources.MapPage_Title;
    private string _addUserMarkerTooltip;
    private bool _showLoading; // Default is false
    /// <summary>
    /// True while stored progress is being copied onto entries. OnEntryPropertyChanged and
    /// StoreProgress ignore IsDone changes during that time, so loading progress is never saved
    /// back as if the user had changed it.
    /// </summary>
    private bool _isProgressLoading;
    /// <summary>
    /// Starts completed, so ViewAppeared can await it even when Prepare was never called.
    /// </summary>
    private Task _prepareTask = Task.CompletedTask;

    /// <summary>
    /// Tokens are kept so the subscriptions can be removed in ViewDisappeared and disposed in
    /// Dispose.
    /// </summary>
    private MvxSubscriptionToken _progressChangedSubscriptionToken;
    private MvxSubscriptionToken _sleepModeSubscriptionToken;

    private MapCoreSetup _mapCoreSetup;
    private MapLabel[] _mapLabels;
    private MapMarker[] _mapMarkers;
    private MapEntry[] _mapEntries;
    private MapLine[] _mapLines;
    private UserMarkerType _userMarkerTypeToPlace;

    private MapEntry _selectedEntry;
    private bool _isCollectable;
    private bool _showEntryPopup;
    private MapEntry[] _mapEntrySelection;
    private bool _showEntrySelectionPopup;

    private RegionFilter[] _regionFilters;

    /// <summary>
    /// Starts as an empty array rather than null; ShowSearchResults treats both the same way.
    /// </summary>
    private MapEntry[] _searchResults = new MapEntry[0];
    private MapFilterGrouping[] _displayedMapFilterGroupings;
    private bool _showMapFilterPopup;

    private MapLevel[] _mapLevels;

    private bool _showSearchBar;

    #endregion

    #region Properties

    /// <summary>
    /// Holds the map key after SetEssentialData has followed extensions, which can differ from the
    /// key that was requested.
    /// </summary>
    internal string SelectedMap => _selectedMap;

    /// <summary>
    /// Has a public setter. StoreMapPosition saves a NewInstance copy of it per map key, and
    /// SetEssentialData reuses a copy when switching levels between overworld and underworld maps.
    /// </summary>
    public MapSettings.Position MapPosition { get; set; } = new MapSettings.Position();

    /// <summary>
    /// The setters in this region skip RaisePropertyChanged when the value is unchanged. Strings
    /// are compared ordinally and arrays by reference, so assigning a new array with equal contents
    /// still raises a notification.
    /// </summary>
    public string Title
    {
      get => _title;
      private set
      {
        if (string.Equals(_title, value, StringComparison.Ordinal))
              return;

        _title = value;
        RaisePropertyChanged(() => Title);
      }
    }

    public string AddUserMarkerTooltip
    {
      get => _addUserMarkerTooltip;
      private set
      {
        if (string.Equals(_addUserMarkerTooltip, value, StringComparison.Ordinal))
              return;

        _addUserMarkerTooltip = value;
        RaisePropertyChanged(() => AddUserMarkerTooltip);
      }
    }

    /// <summary>
    /// Bound to the search text. A non-empty value does nothing until SearchCommand runs. Clearing
    /// it runs SearchCommand, which empties SearchResults, and reloads the entries without search
    /// narrowing if the last filter pass had narrowed the map to search hits.
    /// </summary>
    public string Filter
    {
      get => _filter;
      set
      {
        if (string.Equals(_filter, value, StringComparison.Ordinal))
              return;

        _filter = value;
        RaisePropertyChanged(() => Filter);

        if (string.IsNullOrEmpty(_filter))
        {
          SearchCommand.Execute();

          if (_mapEntriesFilteredFromSearch)
            UpdateMapEntries();
        }
      }
    }


    public bool ShowLoading
    {
      get => _showLoading;
      private set
      {
        if (_showLoading == value)
              return;

        _showLoading = value;
        RaisePropertyChanged(() => ShowLoading);
            }
    }

    /// <summary>
    /// Replacing the setup re-raises the level selector flags and NavigateLevelCommand, because
    /// they all depend on HasLevelNavigation of the new setup.
    /// </summary>
    public MapCoreSetup MapCoreSetup
    {
      get => _mapCoreSetup;
      private set
      {
        if (Equals(_mapCoreSetup, value))
              return;

        _mapCoreSetup = value;

        RaisePropertyChanged(() => ShowMapLevelIcon);
        RaisePropertyChanged(() => ShowMapLevel);
        RaisePropertyChanged(() => ShowMapLevelButtons);

        RaisePropertyChanged(() => NavigateLevelCommand);
        RaisePropertyChanged(() => MapCoreSetup);
      }
    }

    public MapLabel[] MapLabels
    {
      get => _mapLabels;
      private set
      {
        if (Equals(_mapLabels, value))
              return;

        _mapLabels = value;
        RaisePropertyChanged(() => MapLabels);
      }
    }

    public MapMarker[] MapMarkers
    {
      get => _mapMarkers;
      private set
      {
        if (Equals(_mapMarkers, value))
              return;

        _mapMarkers = value;
        RaisePropertyChanged(() => MapMarkers);
      }
    }

    public MapEntry[] MapEntries
    {
      get => _mapEntries;
      private set
      {
        if (Equals(_mapEntries, value))
              return;

        _mapEntries = value;
        RaisePropertyChanged(() => MapEntries);
      }
    }

    public MapLine[] MapLines
    {
      get => _mapLines;
      private set
      {
        if (Equals(_mapLines, value))
              return;

        _mapLines = value;
        RaisePropertyChanged(() => MapLines);
      }
    }

    public UserMarkerType UserMarkerTypeToPlace
    {
      get => _userMarkerTypeToPlace;
      private set
      {
        if (_userMarkerTypeToPlace == value)
              return;

        _userMarkerTypeToPlace = value;
        RaisePropertyChanged(() => UserMarkerTypeToPlace);
      }
    }

    public MapEntry SelectedEntry
    {
      get => _selectedEntry;
      private set
      {
        if (Equals(_selectedEntry, value))
              return;

        _selectedEntry = value;
        RaisePropertyChanged(() => SelectedEntry);
      }
    }


    public bool IsCollectable
    {
      get => _isCollectable;
      private set
      {
        if (_isCollectable == value)
              return;

        _isCollectable = value;
        RaisePropertyChanged(() => IsCollectable);
      }
    }

    public bool ShowEntryPopup
    {
      get => _showEntryPopup;
      private set
      {
        if (_showEntryPopup == value)
              return;

        _showEntryPopup = value;
        
                RaisePropertyChanged(() => ShowEntryPopup);
      }
    }

    public MapEntry[] MapEntrySelection
    {
      get => _mapEntrySelection;
      private set
      {
        if (Equals(_mapEntrySelection, value))
              return;

        _mapEntrySelection = value;
        RaisePropertyChanged(() => MapEntrySelection);
      }
    }

    public bool ShowEntrySelectionPopup
    {
      get => _showEntrySelectionPopup;
      private set
      {
        if (_showEntrySelectionPopup == value)
              return;

        _showEntrySelectionPopup = value;
        RaisePropertyChanged(() => ShowEntrySelectionPopup);
      }
    }


    public RegionFilter[] RegionFilters
    {
      get => _regionFilters;
      private set
      {
        if (Equals(_regionFilters, value))
              return;

        _regionFilters = value;
        RaisePropertyChanged(() => RegionFilters);
      }
    }


    /// <summary>
    /// ShowSearchResults is derived from this array, so its notification goes out together with the
    /// array's.
    /// </summary>
    public MapEntry[] SearchResults
    {
      get => _searchResults;
      private set
      {
        if (Equals(_searchResults, value))
              return;

        _searchResults = value;
        RaisePropertyChanged(() => ShowSearchResults);
        RaisePropertyChanged(() => SearchResults);
      }
    }

    public bool ShowSearchResults => SearchResults != null && SearchResults.Any();

    /// <summary>
    /// Returns the trimmed popup list built by UpdateMapFilter, not the full _mapFilterGroupings.
    /// </summary>
    public MapFilterGrouping[] MapFilterGroupings
    {
      get => _displayedMapFilterGroupings;
      private set
      {
        if (Equals(_displayedMapFilterGroupings, value))
              return;

        _displayedMapFilterGroupings = value;
        RaisePropertyChanged(() => MapFilterGroupings);
      }
    }

    public bool ShowMapFilterPopup
    {
      get => _showMapFilterPopup;
      private set
      {
        if (_showMapFilterPopup == value)
              return;

        _showMapFilterPopup = value;
        RaisePropertyChanged(() => ShowMapFilterPopup);
      }
    }

    public MapLevel[] MapLevels
    {
      get => _mapLevels;
      private set
      {
        if (Equals(_mapLevels, value))
              return;

        _mapLevels = value;
        RaisePropertyChanged(() => MapLevels);
      }
    }


    /// <summary>
    /// Queries the mode repository on every read instead of caching the name.
    /// </summary>
    public string CurrentActiveMode => _modeDatabaseRepository.GetByKey(_settings.ActiveMode).Name;

    /// <summary>
    /// The level selector appears when MapLevelSelector has the Icon or Buttons flag and the
    /// current MapCoreSetup reports level navigation. The Right flag only picks which side it sits
    /// on.
    /// </summary>
    public bool ShowMapLevel => ShowMapLevelIcon || ShowMapLevelButtons;
    public bool ShowMapLevelIcon => _settings.MapLevelSelector.HasFlag(MapLevelSelector.Icon) && MapCoreSetup?.HasLevelNavigation == true;
    public bool ShowMapLevelButtons => _settings.MapLevelSelector.HasFlag(MapLevelSelector.Buttons) && MapCoreSetup?.HasLevelNavigation == true;

    public bool MapLevelOrientationRight => _settings.MapLevelSelector.HasFlag(MapLevelSelector.Right);

    /// <summary>
    /// These read the settings on every get. ViewAppeared re-raises two of them so that changes
    /// made while the map was hidden reach the view.
    /// </summary>
    public bool ShowAddUserMarker => _settings.ShowAddUserMarker;

    public bool ShowMapZoomSlider => _settings.ShowMapZoomSlider;

    public bool ShowCrosshair => _settings.ShowCrosshair;


    public bool ShowSearchBar
    {
      get => _showSearchBar;
      private set
      {
        if (_showSearchBar == value)
              return;

        _showSearchBar = value;
        RaisePropertyChanged(() => ShowSearchBar);
      }
    }


    /// <summary>
    /// Static and shared by all instances. The constructor sets it false and the finally block in
    /// ViewAppeared sets it true, so it follows whichever instance set it last. IsLoadedInstance
    /// belongs to this instance alone.
    /// </summary>
    internal static bool IsLoaded { get; private set; }

    private bool _isLoadedInstance;
    public bool IsLoadedInstance
    {
      get => _isLoadedInstance;
      private set
      {
        if (_isLoadedInstance == value)
              return;

        _isLoadedInstance = value;
        RaisePropertyChanged(() => IsLoadedInstance);
      }
    }

    #endregion

    #region Commands

    /// <summary>
    /// Can execute only with a non-empty map key. SetEssentialData calls RaiseCanExecuteChanged
    /// after every map switch.
    /// </summary>
    public MvxCommand<string> NavigateLevelCommand { get; }

    public MvxCommand SearchCommand { get; }
    public MvxAsyncCommand<MapEntry> SelectSearchResultCommand { get; }
    public MvxCommand HideSearchResultCommand { get; }

    /// <summary>
    /// Receives every entry under the tap point; OnMapEntryTappedCommandExecute decides whether to
    /// open one entry or offer a choice.
    /// </summary>
    public MvxAsyncCommand<IList<MapEntry>> MapEntryTappedCommand { get; }
    public MvxAsyncCommand<MapEntry> OpenGuideCommand { get; }
    public MvxAsyncCommand<MapEntry> OpenChecklistCommand { get; }

    public MvxCommand HideMapEntryCommand { get; }
    public MvxAsyncCommand<MapEntry> MapEntrySelectedCommand { get; }
    public MvxCommand HideMapEntrySelectionCommand { get; }

    public MvxCommand ShowSearchCommand { get; }
    public MvxCommand ShowMapFilterCommand { get; }
    public MvxCommand ResetMapFilterCommand { get; }
    public MvxCommand HideMapFilterCommand { get; }
    public MvxCommand EnableAllMapFilterGroupCommand { get; }
    public MvxCommand DisableAllMapFilterGroupCommand { get; }
    public MvxCommand<MapFilterGrouping> EnableMapFilterGroupCommand { get; }
    public MvxCommand<MapFilterGrouping> DisableMapFilterGroupCommand { get; }

    public MvxCommand<UserMarkerType> PlaceUserMarkerCommand { get; }
    public MvxCommand<MapEntry> UpdateUserMarkerCommand { get; }
    public MvxCommand<MapEntry> DeleteUserEntryCommand { get; }

    #endregion

    #region Events

    /// <summary>
    /// Asks the view to move to a longitude, latitude and resolution. It is raised from background
    /// tasks, and the null-conditional invoke makes it do nothing when no view listens.
    /// </summary>
    public event NavigateToMapPosition NavigateToMapPosition;
        /// <summary>
        /// Raised with an entry type when only that type's layer needs redrawing after an IsDone
        /// change.
        /// </summary>
        public event UpdateLayerForType UpdateLayerForType;

        #endregion

        /// <summary>
        /// Only stores the dependencies and builds the commands; no data loads until Prepare and
        /// ViewAppeared run. Resetting the static IsLoaded here marks the map as not loaded while
        /// this new instance starts up.
        /// </summary>
        public MapViewModel(IAppSettings settings, IUserDialogs userDialogs, IMvxMessenger messenger, IMvxNavigationService navigationService, DependencyServices.ISQLiteService databaseService, IModeDatabaseRepository modeDatabaseRepository, IMapEntryDatabaseRepository mapEntryDatabaseRepository, IMapLineDatabaseRepository mapLineDatabaseRepository, IMapLabelDatabaseRepository mapLabelDatabaseRepository, IMapMarkerDatabaseRepository mapMarkerDatabaseRepository, IMapDatabaseRepository mapDatabaseRepository, IMapFilterGroupingDatabaseRepository mapFilterGroupingDatabaseRepository, IRegionFilterDatabaseRepository regionFilterDatabaseRepository, ICollectableGroupsDatabaseRepository collectableGroupsDatabaseRepository, ICollectableGroupsDisplayDatabaseRepository collectableGroupsDisplayDatabaseRepository)
    {
      IsLoaded = IsLoadedInstance = false;

      _settings = settings;
      _userDialogs = userDialogs;
      _messenger = messenger;
      _navigationService = navigationService;

      _databaseService = databaseService;

      _modeDatabaseRepository = modeDatabaseRepository;
      _mapEntryDatabaseRepository = mapEntryDatabaseRepository;
      _mapLineDatabaseRepository = mapLineDatabaseRepository;
      _mapLabelDatabaseRepository = mapLabelDatabaseRepository;
      _mapMarkerDatabaseRepository = mapMarkerDatabaseRepository;
      _mapDatabaseRepository = mapDatabaseRepository;
      _mapFilterGroupingDatabaseRepository = mapFilterGroupingDatabaseRepository;
      _regionFilterDatabaseRepository = regionFilterDatabaseRepository;
      _collectableGroupsDatabaseRepository = collectableGroupsDatabaseRepository;
      _collectableGroupsDisplayDatabaseRepository = collectableGroupsDisplayDatabaseRepository;

      SearchCommand = new MvxCommand(OnSearchCommandExecute);
      SelectSearchResultCommand = new MvxAsyncCommand<MapEntry>(OnSelectSearchResultCommandExecute);
      HideSearchResultCommand = new MvxCommand(() => SearchResults = null);

      // Level buttons pass levelNavigation true, so SetEssentialData can carry the current view
      // position over to the next level.
      NavigateLevelCommand = new MvxCommand<string>(map => NavigateToMap(map, levelNavigation: true), map => !string.IsNullOrEmpty(map));
      MapEntryTappedCommand = new MvxAsyncCommand<IList<MapEntry>>(OnMapEntryTappedCommandExecute);
      OpenGuideCommand = new MvxAsyncCommand<MapEntry>(OnOpenGuideCommandExecute);
      OpenChecklistCommand = new MvxAsyncCommand<MapEntry>(OnOpenChecklistCommandExecute);
      HideMapEntryCommand = new MvxCommand(OnHideMapEntryCommandExecute);
      MapEntrySelectedCommand = new MvxAsyncCommand<MapEntry>(OnMapEntrySelectedCommandExecute);
      HideMapEntrySelectionCommand = new MvxCommand(OnHideMapEntrySelectionCommandExecute);

      ShowSearchCommand = new MvxCommand(() => ShowSearchBar = true);
      // Toggles the popup. Closing it through HideMapFilterCommand instead also saves the filter
      // values and applies them.
      ShowMapFilterCommand = new MvxCommand(() => ShowMapFilterPopup = !ShowMapFilterPopup);
      ResetMapFilterCommand = new MvxCommand(OnResetMapFilterCommandExecute);
      HideMapFilterCommand = new MvxCommand(OnHideMapFilterCommandExecute);
      EnableAllMapFilterGroupCommand = new MvxCommand(OnEnableAllMapFilterGroupCommandExecute);
      DisableAllMapFilterGroupCommand = new MvxCommand(OnDisableAllMapFilterGroupCommandExecute);
      // Values set here are saved to settings and applied to the map once HideMapFilterCommand
      // runs.
      EnableMapFilterGroupCommand = new MvxCommand<MapFilterGrouping>(grouping => { grouping.SetCurrentValue(true); });
      DisableMapFilterGroupCommand = new MvxCommand<MapFilterGrouping>(grouping => { grouping.SetCurrentValue(false); });

            PlaceUserMarkerCommand = new MvxCommand<UserMarkerType>(OnPlaceUserMarkerCommandExecute);
            UpdateUserMarkerCommand = new MvxCommand<MapEntry>(OnUpdateUserMarkerCommandExecute);
            DeleteUserEntryCommand = new MvxCommand<MapEntry>(OnDeleteUserEntryCommandExecute);
        }

    /// <summary>
    /// Handles a deep link. After URL decoding, the data is read in one of three ways: an integer
    /// is an entry ID on this map; two numeric parts joined by a colon, such as 120:45, are a
    /// longitude and latitude opened at the home resolution; anything else is an entry Key. This
    /// work runs on a background task once the map has loaded.
    /// </summary>
    public void Init(string map, string data)
    {
      // Without a map key, Prepare is not run here and _selectedMap keeps its previous value.
      if (!string.IsNullOrEmpty(map))
            Prepare(map);

      if (string.IsNullOrEmpty(data))
            return;

      Task.Run(async () =>
      {
        // Because && binds tighter than ||, the loop runs for as long as IsLoadedInstance is
        // false, whatever the counter says. Once that flag is true, it only continues while
        // MapEntries is null within the first 32 steps of 500 ms.
        for (var i = 0; i < 32 && MapEntries == null || !IsLoadedInstance; i++)
            await Task.Delay(500);

                if (!string.IsNullOrEmpty(data))
                    data = WebUtility.UrlDecode(data);

                if (data.IsInteger())
        {
          var entry = await _mapEntryDatabaseRepository.GetFilteredFirstAsync(e => e.ID == data.GetInteger() && e.Map == map);

          if (entry == null)
                      return;

          await ShowEntryAsync(entry, showPopup: true);
        }
          else
        {
          // Both parts must be numeric. A value such as 12:ab falls through to the Key lookup
          // below.
          if (data.Contains(":") && data.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Length == 2)
          {
            if (data.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).All(d => d.IsNumeric()))
            {
              var vals = data.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(d => d.GetNumeric()).ToArray();
              // When IsLoadedInstance is true, ViewAppeared has already awaited Prepare, so
              // MapCoreSetup holds the home resolution of the current map.
              NavigateToMapPosition?.Invoke(this, vals[0], vals[1], MapCoreSetup.HomeResolution);

              return;
            }
          }

          var entry = await _mapEntryDatabaseRepository.GetFilteredFirstAsync(e => e.Key == data && e.Map == map);

          if (entry == null)
                      return;

          await ShowEntryAsync(entry, showPopup: true);
        }
      });
    }

    /// <summary>
    /// Runs on a background task kept in _prepareTask; ViewAppeared awaits it before it reads
    /// MapCoreSetup or _selectedMap. Region filters load here because FilterMapEntries needs them
    /// for the region_filter setting.
    /// </summary>
    public override void Prepare(string parameter)
    {
      _prepareTask = Task.Run(() =>
      {
        RegionFilters = _regionFilterDatabaseRepository.GetAll().ToArray();

                var currentMap = SetEssentialData(parameter);
        // The title comes from the resource key MapName_ plus the resolved key, so an extension
        // target gets its own title.
        Title = AppResources.ResourceManager.GetString($"MapName_{currentMap.Key}");
      });
    }

    /// <summary>
    /// Everything runs on a background task. It awaits Prepare, and sends the user to
    /// MapDownloadViewModel when the map file is not in AvailableMaps or its tile database file
    /// does not exist. Otherwise it loads labels, markers and entries and listens for app sleep.
    /// The finally block marks the instance loaded even after the early return or an exception,
    /// which releases the waiting loop in Init.
    /// </summary>
    public override void ViewAppeared()
    {
      base.ViewAppeared();

      Task.Run(async () =>
      {
        try
        {
          await _prepareTask;

          var currentMap = await _mapDatabaseRepository.GetFilteredFirstAsync(m => m.Key == _selectedMap && m.Mode.Contains(_settings.ActiveMode));

          if (!_settings.MapSettings.AvailableMaps.Contains(currentMap?.File) || !File.Exists(MapCoreSetup.TileDatabase))
          {
            await _navigationService.Navigate<MapDownloadViewModel>();

                        return;
          }

          // The tooltip follows the configured gesture, checked in this order: single tap, then
          // double tap, otherwise long tap.
          if (_settings.AddUserMarkerAction.HasFlag(MapInteraction.SingleTap))
            AddUserMarkerTooltip = AppResources.MapPage_PlaceUserMarkerInfo_SingleTap;
                    else if (_settings.AddUserMarkerAction.HasFlag(MapInteraction.DoubleTap))
            AddUserMarkerTooltip = AppResources.MapPage_PlaceUserMarkerInfo_DoubleTap;
                    else
            AddUserMarkerTooltip = AppResources.MapPage_PlaceUserMarkerInfo_LongTap;

          // Registering before the entries load means a progress change published during loading
          // also triggers a reload.
          RegisterProgressChangedSubscription();

          // Labels and markers are kept across appearances; only a null or empty array is fetched
          // again.
          if (MapLabels == null || MapLabels.Length == 0)
          {
            MapLabels = (await _mapLabelDatabaseRepository.GetAllAsync()).ToArray();
          }

          if (MapMarkers == null || MapMarkers.Length == 0)
          {
            MapMarkers = (await _mapMarkerDatabaseRepository.GetAllAsync()).ToArray();
          }
          else
          {
            // When markers are kept on a repeat appearance, these two settings-bound flags are
            // re-raised in case the settings changed meanwhile. RaisePropertyChanged returns tasks
            // here, and they are waited on.
            Task.WaitAll(RaisePropertyChanged(() => ShowAddUserMarker), RaisePropertyChanged(() => ShowMapZoomSlider));
          }

          // Remembering the last overworld is a read-modify-write of MapSettings; the assignment
          // back is what hands the change to IAppSettings.
          if (currentMap?.Type == _mapDatabaseRepository.OverworldTypeKey)
          {
            var settings = _settings.MapSettings;
            settings.LastUsedOverworld = currentMap?.File;
            _settings.MapSettings = settings;
          }

          // Passing true rebuilds the filter groupings for this map before the entries are
          // filtered.
          await UpdateMapEntries(true);

          // The token is kept so ViewDisappeared can unsubscribe; each appearance creates a new
          // subscription.
          _sleepModeSubscriptionToken = _messenger.Subscribe<AppStatus>(status =>
          {
            if (status.Status == AppStatus.StatusChange.Sleep)
              StoreMapPosition();
          });

                }
        finally
        {
          IsLoaded = IsLoadedInstance = true;
        }
      });
    }

    /// <summary>
    /// Detaches the entry handlers and drops MapEntries, then saves the position while
    /// IsLoadedInstance is still true, and removes both subscriptions. The cached labels and
    /// markers stay for the next appearance.
    /// </summary>
    public override void ViewDisappeared()
    {
      UnregisterMapEntriesPropertyChanged(true);
      StoreMapPosition();
      UnregisterProgressChangedSubscription();

            if (_sleepModeSubscriptionToken != null)
        _messenger.Unsubscribe<AppStatus>(_sleepModeSubscriptionToken);

            base.ViewDisappeared();
    }

        #region Main Methods

        /// <summary>
        /// Centres the map on an entry and selects it. The zoom is half the home resolution,
        /// clamped into the visible range of the marker for the entry's type: with a home
        /// resolution of 8 and MinVisible 5, the value 4 is raised to 5. Markers with Navigation
        /// set act as links to another map named in AdditionalDataJson. All other entries become
        /// SelectedEntry and, when showPopup is true, open the popup and publish
        /// MapEntryPopupShown.
        /// </summary>
        public async Task ShowEntryAsync(MapEntry entry, bool navigateToEntry = true, bool showPopup = true)
        {
            if (navigateToEntry)
            {
                var marker = MapMarkers.FirstOrDefault(m => m.Type == entry.Type);
                var resolution = MapCoreSetup.HomeResolution / 2d;

                if (marker != null)
                {
                    if (marker.MinVisible > resolution)
                        resolution = marker.MinVisible;
                    if (marker.MaxVisible < resolution)
                        resolution = marker.MaxVisible;
                }

                NavigateToMapPosition?.Invoke(this, entry.Longitude, entry.Latitude, resolution);
            }

            // Entries may still be loading. It waits up to 32 steps of 100 ms and then carries on
            // with whatever is there.
            if (MapEntries == null)
            {
                for (var i = 0; i < 32 && MapEntries == null; i++)
                    await Task.Delay(100);
            }

            var mapMarker = MapMarkers.FirstOrDefault(m => m.Type == entry.Type);

            if (mapMarker == null)
                return;

            if (mapMarker.Navigation)
            {
                var entryTargetMap = string.Empty;

                if (entry.HasAdditionalData)
                {
                    try
                    {
                        // Malformed JSON is logged, and the entry is then treated as having no
                        // target map.
                        var additionalData = JsonConvert.DeserializeObject<Dictionary<string, string>>(entry.AdditionalDataJson);

                        if (additionalData.TryGetValue("map", out string data))
                            entryTargetMap = data;
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                    }
                }

                var targetMap = await _mapDatabaseRepository.GetFilteredFirstAsync(m => m.Key == entryTargetMap && m.Mode.Contains(_settings.ActiveMode));

                if (targetMap != null)
                {
                    // A DescriptionKey that is not a DB_ resource key holds a serialized
                    // MapSettings.Position at which to open the target. Otherwise the target's own
                    // start or stored position is used.
                    var position = !string.IsNullOrEmpty(entry.DescriptionKey) && !entry.DescriptionKey.StartsWith("DB_") ? JsonConvert.DeserializeObject<MapSettings.Position>(entry.DescriptionKey) : null;

                    if (_settings.MapSettings.AvailableMaps.Contains(targetMap.File))
                    {
                        // The current map is passed as the previous map, so an overworld target
                        // can start at the entry that leads back here.
                        NavigateToMap(entryTargetMap, _selectedMap, position);
                    }
                    else
                    {
                        await _navigationService.Navigate<MapDownloadViewModel>();
                    }

                    // Selection is skipped only when the target map exists. A navigation entry
                    // without a valid target falls through and is selected like any other entry.
                    return;
                }
            }

            if (MapMarkers.Any(m => m.Type == entry.Type))
            {
                // Finds the instance already held in MapEntries: by Key when the ID is 0, as for
                // entries built from search, and by ID otherwise. The popup then binds to the
                // object whose handlers are already attached.
                var realEntry = entry.ID == 0 ? MapEntries?.FirstOrDefault(d => d.Key == entry.Key) : MapEntries?.FirstOrDefault(d => d.ID == entry.ID);

                if (realEntry != null)
                {
                    // The found entry is covered by the MapEntries handlers. Any separate handler
                    // on the previous SelectedEntry is removed first, so one change is not handled
                    // twice.
                    UnregisterSelectedEntryPropertyChanged();
                    SelectedEntry = realEntry;
                }
                else
                {
                    // An entry that is not on the filtered map gets its IsDone from stored
                    // progress and its own handler, so toggling it in the popup is still saved.
                    LoadSingleProgress(entry);
                    SelectedEntry = entry;
                    RegisterSelectedEntryPropertyChanged();
                }

                IsCollectable = MapMarkers.FirstOrDefault(m => m.Type == entry.Type)?.Collectable ?? false;

                if (showPopup)
                {
                    ShowEntryPopup = true;
                    _messenger.Publish(new MapEntryPopupShown(this, SelectedEntry));
                }
            }
        }

        /// <summary>
        /// Let callers attach or detach the IsDone handlers on MapEntries without clearing the
        /// array.
        /// </summary>
        public void RegisterDataPropertyChanged()
        {
            RegisterMapEntriesPropertyChanged();
        }

        public void UnregisterDataPropertyChanged()
        {
            UnregisterMapEntriesPropertyChanged();
        }



        #endregion


        #region Helper Methods

        /// <summary>
        /// Runs on a background task. When the map changes, it saves the old position, resolves and
        /// loads the new map, and picks a starting view in rising priority: the map's start point,
        /// then the overworld entry whose NameKey is the previous map, then the stored position,
        /// then the home values after a level switch, and finally mapPosition. When the map stays
        /// the same, only a given mapPosition is applied.
        /// </summary>
        private void NavigateToMap(string newMap, string previousMap = null, MapSettings.Position mapPosition = null, bool levelNavigation = false)
        {
            Task.Run(async () =>
            {
                if (_selectedMap != newMap)
                {
                    StoreMapPosition();

                    // The old map's entries and lines are dropped before _selectedMap changes, so
                    // the handlers come off the old instances.
                    UnregisterMapEntriesPropertyChanged(true);
                    MapLines = null;

                    var currentMap = SetEssentialData(newMap, levelNavigation);

                    // SetEssentialData has already switched the map state at this point. A map not
                    // in AvailableMaps sends the user to MapDownloadViewModel and skips loading.
                    if (!_settings.MapSettings.AvailableMaps.Contains(currentMap.File))
                    {
                        await _navigationService.Navigate<MapDownloadViewModel>();

                        return;
                    }

                    Title = AppResources.ResourceManager.GetString($"MapName_{currentMap.Key}");
                    await UpdateMapEntries(true);

                    var startLongitude = currentMap.StartLongitude;
                    var startLatitude = currentMap.StartLatitude;
                    var startResolution = currentMap.StartResolution;

                    if (currentMap.Type == _mapDatabaseRepository.OverworldTypeKey && !string.IsNullOrEmpty(previousMap))
                    {
                        // When leaving map X for the overworld, the view starts at the overworld
                        // entry whose NameKey is X.
                        var targetEntry = MapEntries.FirstOrDefault(e => e.NameKey == previousMap);

                        if (targetEntry != null)
                        {
                            startLongitude = targetEntry.Longitude;
                            startLatitude = targetEntry.Latitude;
                        }
                    }

                    try
                    {
                        // A stored position overrides the earlier values. Any exception from the
                        // lookup is logged and leaves those earlier values in place.
                        if (_settings.StoreMapPositions)
                        {
                            var position = _settings.MapSettings.Positions[currentMap.Key];

                            if (position != null)
                            {
                                startLongitude = position.Longitude;
                                startLatitude = position.Latitude;
                                startResolution = position.Resolution;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                    }

                    // SetEssentialData sets this for level switches onto overworld or underworld
                    // maps. The setup's home values then win over both the start point and the
                    // stored position.
                    if (MapCoreSetup.UsePreviousMapPosition)
                    {
                        startLongitude = MapCoreSetup.HomeLongitude;
                        startLatitude = MapCoreSetup.HomeLatitude;
                        startResolution = MapCoreSetup.HomeResolution;
                    }

                    // A position supplied by the caller takes precedence over everything worked
                    // out above.
                    if (mapPosition == null)
                        mapPosition = new MapSettings.Position { Longitude = startLongitude, Latitude = startLatitude, Resolution = startResolution };

                    if (currentMap?.Type == _mapDatabaseRepository.OverworldTypeKey)
                    {
                        var settings = _settings.MapSettings;
                        settings.LastUsedOverworld = currentMap?.File;
                        _settings.MapSettings = settings;
                    }
                }

                // Also runs when the map did not change, so a position can be applied to the
                // current map.
                if (mapPosition != null)
                    NavigateToMapPosition?.Invoke(this, mapPosition.Longitude, mapPosition.Latitude, mapPosition.Resolution);
            });
        }

        /// <summary>
        /// Resolves the requested key to the map to show, and rebuilds MapCoreSetup and MapLevels.
        /// Extensions are followed while their condition holds: if A extends to B and B to C, both
        /// valid, _selectedMap ends up as C. A target that does not exist in the active mode stops
        /// the chain. Returns the resolved map, or null when no map matches the key and mode.
        /// </summary>
        private Model.Data.Map SetEssentialData(string map, bool levelNavigation = false)
        {
            _selectedMap = map;

            var maps = _mapDatabaseRepository.GetAll().ToArray();

            var currentMap = maps.FirstOrDefault(m => m.Key == _selectedMap && m.Mode.Contains(_settings.ActiveMode));
            var currentMapExtension = currentMap?.Extension;

            while (currentMapExtension != null && currentMapExtension.Condition.IsValid(_settings))
            {
                var extensionMap = maps.FirstOrDefault(m => m.Key == currentMapExtension.TargetMap && m.Mode.Contains(_settings.ActiveMode));

                if (extensionMap != null)
                {
                    _selectedMap = currentMapExtension.TargetMap;
                    currentMap = extensionMap;
                    currentMapExtension = extensionMap.Extension;
                }
                else
                    break;
            }

            var currentDatabase = _databaseService.GetDatabasePath(DependencyServices.Database.Map, currentMap?.File);


            var possibleLevels = new List<string>();

            // Collects the level keys from top to bottom around the resolved map.
            AddMapLevel(possibleLevels, currentMap, currentMap, maps);


            var mapLevels = new List<MapLevel>();
            var currentIndex = possibleLevels.IndexOf(_selectedMap);

            // The first level gets the top icon and every later one the side icon, each flagged if
            // it is the current level. For levels F2, F1, B1 with F1 selected, this gives
            // Top(false), Side(true), Side(false). A single level gives no items at all.
            if (possibleLevels.Count > 1)
                mapLevels.Add(new MapLevel("MapLevel_Top.png", currentIndex == 0));

            for (var i = 1; i < possibleLevels.Count; i++)
                mapLevels.Add(new MapLevel("MapLevel_Side.png", currentIndex == i));

            MapLevels = mapLevels.ToArray();

            var currentPosition = default(MapSettings.Position);

            try
            {
                // When storing is enabled, the stored position for the resolved key is used;
                // errors are logged and leave it at default.
                if (_settings.StoreMapPositions)
                    currentPosition = _settings.MapSettings.Positions[_selectedMap];
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }

            var usePreviousMapPosition = false;

            // Only a level switch onto an overworld or underworld map carries over a copy of the
            // current MapPosition and flags UsePreviousMapPosition for NavigateToMap.
            if (currentMap?.Type == _mapDatabaseRepository.OverworldTypeKey & levelNavigation ||
                currentMap?.Type == _mapDatabaseRepository.UnderworldTypeKey & levelNavigation)
            {
                currentPosition = MapPosition.NewInstance();
                usePreviousMapPosition = true;
            }

            // Assigning through the property raises the level-related notifications.
            MapCoreSetup
              = new MapCoreSetup(currentDatabase, currentMap, currentPosition) {UsePreviousMapPosition = usePreviousMapPosition};

            NavigateLevelCommand.RaiseCanExecuteChanged();

            // Dungeon maps are announced through the messenger together with the resolved map.
            if (currentMap?.Type == _mapDatabaseRepository.DungeonTypeKey)
                _messenger.Publish(new DungeonMapShown(this, currentMap));

            return currentMap;
        }

        /// <summary>
        /// Walks depth-first along LevelUp, then LevelDown. Upper levels are added before the
        /// current key and lower ones after it, so the list reads top to bottom. An adjacent level
        /// is skipped when its own valid extension points at the active map, because that level is
        /// currently shown as the active map itself. The duplicate checks stop the walk when two
        /// maps link to each other.
        /// </summary>
        private void AddMapLevel(List<string> collection, Model.Data.Map activeMap, Model.Data.Map currentMap, Model.Data.Map[] allMaps)
        {
            // Recursion arrives here with null when a linked level does not exist in the active
            // mode.
            if (currentMap == null)
                return;

            if (!string.IsNullOrEmpty(currentMap.LevelUp) && collection.All(e => e != currentMap.LevelUp))
            {
                var upLevel = allMaps.FirstOrDefault(m => m.Key == currentMap.LevelUp && m.Mode.Contains(_settings.ActiveMode));
                var upExtension = upLevel?.Extension;

                if (upExtension == null || upExtension.TargetMap != activeMap.Key || !upExtension.Condition.IsValid(_settings))
                    AddMapLevel(collection, activeMap, upLevel, allMaps);
            }

            if (collection.All(e => e != currentMap.Key))
                collection.Add(currentMap.Key);

            if (!string.IsNullOrEmpty(currentMap.LevelDown) && collection.All(e => e != currentMap.LevelDown))
            {
                var downLevel = allMaps.FirstOrDefault(m => m.Key == currentMap.LevelDown && m.Mode.Contains(_settings.ActiveMode));
                var downExtension = downLevel?.Extension;

                if (downExtension == null || downExtension.TargetMap != activeMap.Key || !downExtension.Condition.IsValid(_settings))
                    AddMapLevel(collection, activeMap, downLevel, allMaps);
            }
        }

        /// <summary>
        /// Text such as 12,34 or 12:34:5 is read as coordinates. The first two numbers, separated
        /// by , ; : or ., are multiplied by 3333.866 and clamped to ±2e7, so 10,20 becomes 33338.66
        /// and 66677.32, while -7000,1 clamps its first value to -2e7. A third number is matched
        /// but not used. Any other text is a name search: no hit shows an alert, one hit opens it,
        /// several fill SearchResults.
        /// </summary>
        private void OnSearchCommandExecute()
        {
            if (string.IsNullOrEmpty(Filter))
            {
                SearchResults = null;
                return;
            }

            var regex = new Regex(@"^\s*(?<long>-?\s?\d+)[,;:.]\s?(?<lat>-?\s?\d+)([,;:.]\s?(?<elv>-?\s?\d+))?\s*$");
            var regexMatch = regex.Match(Filter);

            if (regexMatch.Success)
            {
                var longitude = Convert.ToDouble(regexMatch.Groups["long"].Value) * 3333.866;
                var latitude = Convert.ToDouble(regexMatch.Groups["lat"].Value) * 3333.866;

                longitude = longitude.Clamp(-2e7d, 2e7d);
                latitude = latitude.Clamp(-2e7d, 2e7d);

                // The temporary entry carries only coordinates and showPopup is false, so the call
                // serves to move the map.
                _ = ShowEntryAsync(new MapEntry { Longitude = longitude, Latitude = latitude }, true, false);
            }
            else
            {
                var searchResults = ApplySearchFilterToMapEntries(MapEntries);

                switch (searchResults.Length)
                {
                    case 0:
                        _userDialogs.Alert(
                          string.Format(AppResources.MapViewModel_OnSearchCommandExecute_NoEntry,
                            Filter), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                        break;

                    case 1:
                        _ = SelectSearchResultCommand.ExecuteAsync(searchResults[0]);
                        break;

                    default:
                        SearchResults = searchResults;

                        // When the search_filter toggle is on, the map itself is also re-filtered
                        // to the hits. CurrentValue is an object and is unboxed here.
                        var hasTemporaryFilter = _mapFilterGroupings.FirstOrDefault(g => g.Entries.Any(e => e.Key == "search_filter"))?.Entries.FirstOrDefault(e => e.Key == "search_filter")?.CurrentValue ?? false;

                        if ((bool)hasTemporaryFilter)
                            UpdateMapEntries();

                        break;
                }
            }
        }

        /// <summary>
        /// Clears the list with an empty array before showing the chosen entry; a null selection
        /// only clears the list.
        /// </summary>
        private async Task OnSelectSearchResultCommandExecute(MapEntry targetEntry)
        {
            SearchResults = new MapEntry[0];
            if (targetEntry != null)
                await ShowEntryAsync(targetEntry);
        }

        /// <summary>
        /// Taps are ignored while a user marker is being placed with the same gesture that places
        /// it. One entry, or any number of entries when OnlyTopMapMarker is set, opens the first
        /// one without moving the map; otherwise a selection popup lists them all. An empty list
        /// does nothing.
        /// </summary>
        private async Task OnMapEntryTappedCommandExecute(IList<MapEntry> entries)
        {
            if (UserMarkerTypeToPlace != UserMarkerType.None && _settings.MapInteraction == _settings.AddUserMarkerAction)
                return;

            if (entries.Any())
            {
                if (entries.Count == 1 || _settings.OnlyTopMapMarker)
                {
                    await ShowEntryAsync(entries[0], false);
                }
                else
                {
                    MapEntrySelection = entries.ToArray();
                    ShowEntrySelectionPopup = true;
                }
            }
        }

        /// <summary>
        /// A Guide value starting with http opens in the system browser, tinted with the
        /// PrimaryDarkColor and DefaultTextColor resources. Any other value is passed to the
        /// MvvmCross navigation service as a navigation path.
        /// </summary>
        private Task OnOpenGuideCommandExecute(MapEntry entry)
        {
            return entry.Guide.StartsWith("http")
                       ? Browser.OpenAsync(entry.Guide,
                                           new BrowserLaunchOptions
                                           {
                                             LaunchMode = BrowserLaunchMode.SystemPreferred,
                                             TitleMode = BrowserTitleMode.Show,
                                             PreferredToolbarColor = (System.Drawing.Color) (Xamarin.Forms.Color) Application.Current.Resources["PrimaryDarkColor"],
                                             PreferredControlColor = (System.Drawing.Color) (Xamarin.Forms.Color) Application.Current.Resources["DefaultTextColor"]
                                           })
                       : Mvx.IoCProvider.Resolve<IMvxNavigationService>()
                            .Navigate(entry.Guide);
        }

        /// <summary>
        /// Finds the collectable groups of the entry's type, then takes the display record with the
        /// lowest GroupOrder among them. If either step finds nothing, an alert names the entry.
        /// The entry is handed to CollectableRootViewModel after navigating there.
        /// </summary>
        private async Task OnOpenChecklistCommandExecute(MapEntry entry)
        {
            var groups = await _collectableGroupsDatabaseRepository.GetAllAsync();
            var relevantGroups = groups?.Where(g => g.Type == entry.Type).ToArray();

            if (relevantGroups == null || !relevantGroups.Any())
            {
                await _userDialogs.AlertAsync(
                  string.Format(
                    AppResources.MapViewModel_OnOpenChecklistCommandExecute_NoMatchingChecklist,
                    entry.Name), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);

                return;
            }

            var displays = await _collectableGroupsDisplayDatabaseRepository.GetFilteredAsync(g => relevantGroups.Any(d => d.GroupKey == g.GroupKey));
            var relevantGroup = displays?.OrderBy(g => g.GroupOrder).FirstOrDefault();

            if (relevantGroup == null)
            {
                await _userDialogs.AlertAsync(
                  string.Format(
                    AppResources.MapViewModel_OnOpenChecklistCommandExecute_NoMatchingChecklist,
                    entry.Name), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);

                return;
            }

            await _navigationService.Navigate<CollectableRootViewModel>();
            await CollectableRootViewModel.ShowEntryWhenLoaded(relevantGroup.GroupKey, entry);
        }

        /// <summary>
        /// Closing the popup is the point where edits to a user-created entry are saved, and only
        /// when the entry IsDirty.
        /// </summary>
        private void OnHideMapEntryCommandExecute()
        {
            ShowEntryPopup = false;

            if (SelectedEntry != null && SelectedEntry.IsUserGenerated && SelectedEntry.IsDirty)
                _mapEntryDatabaseRepository?.StoreUserEntry(SelectedEntry);
        }

        /// <summary>
        /// Sends a choice from the selection popup through the tap command as a one-item list, so
        /// it opens just like a single tap.
        /// </summary>
        private async Task OnMapEntrySelectedCommandExecute(MapEntry entry)
        {
            HideMapEntrySelectionCommand.Execute();
            await MapEntryTappedCommand.ExecuteAsync(new List<MapEntry> { entry });
        }

        private void OnHideMapEntrySelectionCommandExecute()
        {
            ShowEntrySelectionPopup = false;
            MapEntrySelection = null;
        }

        /// <summary>
        /// Clears every stored filter value, not only this map's. It then rebuilds the groupings
        /// from the repository's values and reloads the entries on a background task while the
        /// loading indicator shows.
        /// </summary>
        private void OnResetMapFilterCommandExecute()
        {
            Task.Run(async () =>
            {
                try
                {
                    ShowLoading = true;

                    var settings = _settings.MapSettings;
                    settings.Filter.Clear();
                    _settings.MapSettings = settings;
                    ShowMapFilterPopup = false;

                    var mapEntries = (await _mapEntryDatabaseRepository.GetAllAsync()).Where(e => e.Map == _selectedMap).ToList();

                    UpdateMapFilter(mapEntries);
                    await UpdateMapEntries();
                }
                finally
                {
                    ShowLoading = false;
                }
            });
        }

        /// <summary>
        /// Copies the current values into MapSettings.Filter. The displayed groupings share their
        /// entry objects with _mapFilterGroupings, so edits made in the popup are seen here. SHA1
        /// hashes of the serialized settings before and after are compared, so the settings are
        /// saved and entries reloaded only when a value actually changed.
        /// </summary>
        private void OnHideMapFilterCommandExecute()
        {
            Task.Run(async () =>
            {
                try
                {
                    ShowLoading = true;

                    var settings = _settings.MapSettings;
                    var currentHash = StringExtension.GetHash(JsonConvert.SerializeObject(settings), SHA1.Create());

                    foreach (var grouping in _mapFilterGroupings)
                    {
                        foreach (var entry in grouping.Entries)
                        {
                            // Entries filtered per map are keyed by map plus entry key, such as
                            // castle:chests on map castle; all others use the plain key.
                            var key = entry.IsMapFiltered ? _selectedMap + ":" + entry.Key : entry.Key;

                            if (settings.Filter.ContainsKey(key))
                                settings.Filter[key] = entry.CurrentValue;
                            else
                                settings.Filter.Add(key, entry.CurrentValue);
                        }
                    }

                    var newHash = StringExtension.GetHash(JsonConvert.SerializeObject(settings), SHA1.Create());

                    ShowMapFilterPopup = false;

                    if (currentHash != newHash)
                    {
                        _settings.MapSettings = settings;

                        await UpdateMapEntries();
                    }
                }
                finally
                {
                    ShowLoading = false;
                }
            });
        }

        /// <summary>
        /// Only groups whose values are all booleans are switched; groups with other value kinds
        /// stay as they are.
        /// </summary>
        private void OnEnableAllMapFilterGroupCommandExecute()
        {
            foreach (var group in MapFilterGroupings.Where(g => g.AllBooleanValues))
                group.SetCurrentValue(true);
        }

        private void OnDisableAllMapFilterGroupCommandExecute()
        {
            foreach (var group in MapFilterGroupings.Where(g => g.AllBooleanValues))
                group.SetCurrentValue(false);
        }

        /// <summary>
        /// At most 128 user entries are allowed, counted from GetUserEntries without any map
        /// filter. At that limit an alert shows and placement mode is not entered.
        /// </summary>
        private void OnPlaceUserMarkerCommandExecute(UserMarkerType type)
        {
            if (_mapEntryDatabaseRepository.GetUserEntries().Count() >= 128)
            {
                _userDialogs.Alert(string.Format(AppResources.MapViewModel_OnPlaceUserMarkerCommandExecute_LimitExceeded, 128), AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
                return;
            }

            UserMarkerTypeToPlace = type;
        }

        /// <summary>
        /// Leaves placement mode and stores the entry. If the entry's type is switched off in the
        /// usermarkers filter group, it is switched on, so the new marker is not hidden.
        /// </summary>
        private void OnUpdateUserMarkerCommandExecute(MapEntry entry)
        {
            UserMarkerTypeToPlace = UserMarkerType.None;

            _mapEntryDatabaseRepository.StoreUserEntry(entry);

            var userMarkerEntry = MapFilterGroupings.FirstOrDefault(g => g.TitleKey == "usermarkers")?.Entries.FirstOrDefault(e => e.Key == entry.Type);

            if (userMarkerEntry != null && !(bool)userMarkerEntry.CurrentValue)
                userMarkerEntry.CurrentValue = true;
        }

        /// <summary>
        /// Removes the entry, then closes its popup and clears the selection.
        /// </summary>
        private void OnDeleteUserEntryCommandExecute(MapEntry entry)
        {
            _mapEntryDatabaseRepository.RemoveUserEntry(entry);
            ShowEntryPopup = false;
            SelectedEntry = null;
        }

        #endregion


        #region Map Methods


        /// <summary>
        /// The searches !done and !undone are limited to collectable types. Hits are ranked by
        /// MatchCount plus one for collectables, so collectables come first when match counts are
        /// equal. At most 64 hits are kept.
        /// </summary>
        private MapEntry[] ApplySearchFilterToMapEntries(IEnumerable<MapEntry> relevantMapEntries)
        {
            if (Filter == "!done" || Filter == "!undone")
                relevantMapEntries = relevantMapEntries.Where(MapEntryIsCollectable);

            return relevantMapEntries.Where(e => e.DoesMatch(Filter)).OrderByDescending(e => e.MatchCount(Filter) + (MapEntryIsCollectable(e) ? 1 : 0)).Take(64).ToArray();
        }

        /// <summary>
        /// The single path for loading the visible data. It detaches handlers and clears entries,
        /// points the line repository at the map, fetches entries and lines for _selectedMap,
        /// optionally rebuilds the groupings, applies progress and filters, publishes the arrays
        /// and reattaches handlers. SelectedEntry is then swapped for its fresh instance by ID, so
        /// the popup reflects current progress.
        /// </summary>
        private async Task UpdateMapEntries(bool updateMapFilter = false)
        {
            UnregisterMapEntriesPropertyChanged(true);

            _mapLineDatabaseRepository.SetCurrentMap(_selectedMap);

            var mapEntries = (await _mapEntryDatabaseRepository.GetAllAsync()).Where(e => e.Map == _selectedMap).ToList();
            var mapLines = (await _mapLineDatabaseRepository.GetAllAsync()).Where(e => e.Map == _selectedMap).ToList();

            if (updateMapFilter)
                UpdateMapFilter(mapEntries);

            var loadedEntries = LoadProgress(mapEntries, mapLines);

            FilterMapEntries(ref loadedEntries, ref mapLines);

            MapLines = mapLines.ToArray();
            MapEntries = loadedEntries.ToArray();

            RegisterMapEntriesPropertyChanged();

            if (SelectedEntry != null)
            {
                var updatedEntry = MapEntries.FirstOrDefault(entry => entry.ID == SelectedEntry.ID);

                if (updatedEntry != null)
                {
                    UnregisterSelectedEntryPropertyChanged();
                    SelectedEntry = updatedEntry;
                }
            }
        }


        /// <summary>
        /// Loads this map's groupings and applies each stored value whose key matches an entry,
        /// either as map:key for entries filtered per map or as the plain key. A value is taken
        /// only when the entry has no PossibleValues or the value's text is one of them. Stored
        /// keys that match no entry are ignored.
        /// </summary>
        private void UpdateMapFilterGroupings()
        {
            var possibleMapFilterGroupings = _mapFilterGroupingDatabaseRepository.GetAll(_selectedMap).ToArray();

            foreach (var currentMapFilterSetting in _settings.MapSettings.Filter)
            {
                var possibleEntry = possibleMapFilterGroupings.FirstOrDefault(g => g.Entries.Any(e => (e.IsMapFiltered ? _selectedMap + ":" + e.Key : e.Key) == currentMapFilterSetting.Key))?.Entries.FirstOrDefault(e => (e.IsMapFiltered ? _selectedMap + ":" + e.Key : e.Key) == currentMapFilterSetting.Key);

                if (possibleEntry == null)
                    continue;

                if (possibleEntry.PossibleValues == null || possibleEntry.PossibleValues.Length == 0 || possibleEntry.PossibleValues.Any(v => v == currentMapFilterSetting.Value.ToString()))
                    possibleEntry.CurrentValue = currentMapFilterSetting.Value;
            }

            _mapFilterGroupings = possibleMapFilterGroupings;
        }


        /// <summary>
        /// Builds the popup list. A filter entry is kept when the map has at least one entry and
        /// the filter is special, matches an entry type on the map, or belongs to the special or
        /// usermarkers group. Groups left empty are dropped, and kept entries are sorted by
        /// EntryOrder, then Name. The kept objects are the same instances as in
        /// _mapFilterGroupings.
        /// </summary>
        private void UpdateMapFilter(List<MapEntry> mapEntries)
        {
            var relevantMapFilterGroupings = new List<MapFilterGrouping>();

            UpdateMapFilterGroupings();

            foreach (var group in _mapFilterGroupings)
            {
                var relevantMapFilterEntries = new List<MapFilterEntry>();

                foreach (var filterEntry in group.Entries.Where(e => mapEntries.Any(entry => e.IsSpecial || e.Key == entry.Type || group.TitleKey == "special" || group.TitleKey == "usermarkers")))
                {
                    relevantMapFilterEntries.Add(filterEntry);
                }

                if (relevantMapFilterEntries.Any())
                {
                    relevantMapFilterGroupings.Add(new MapFilterGrouping{Title = group.TitleKey,ShowTitle = group.ShowTitle, Entries = relevantMapFilterEntries.OrderBy(f => f.EntryOrder).ThenBy(f => f.Name).ToArray()});
                }
            }

            MapFilterGroupings = relevantMapFilterGroupings.ToArray();
        }

        /// <summary>
        /// Saves only once this instance has loaded, so no position is recorded before the map has
        /// appeared. Errors are logged instead of thrown.
        /// </summary>
        private void StoreMapPosition()
        {
            try
            {
                if (_settings.StoreMapPositions && IsLoadedInstance)
                {
                    var settings = _settings.MapSettings;
                    settings.Positions[_selectedMap] = MapPosition.NewInstance();
                    _settings.MapSettings = settings;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// Undone removes done entries and Done removes undone ones; any other value leaves both
        /// lists alone. Label types and types in showOverwriteTypes are exempt. A line is removed
        /// when an entry with the same Key is a collectable in the removed state, and lines go
        /// first because that check needs the entries still present. The ref parameters are copied
        /// into localEntries because lambdas cannot capture ref parameters.
        /// </summary>
        private void ApplyShowDoneMapFilter(ref List<MapEntry> entries, ref List<MapLine> lines, string showDoneValue, IList<string> showOverwriteTypes)
        {
            var localEntries = entries;
            var relevantMapMarkers = MapMarkers.Where(m => m.Collectable).ToList();

            switch (showDoneValue)
            {
                case "Undone":
                    lines.RemoveAll(
                      l => !showOverwriteTypes.Contains(l.Type) && localEntries.Any(e => e.Key == l.Key && e.IsDone && relevantMapMarkers.Any(m => m.Type == e.Type)));

                    entries.RemoveAll(
                      e => !showOverwriteTypes.Contains(e.Type) && MapLabels.All(l => l.Type != e.Type) && e.IsDone);
                    break;
                case "Done":
                    lines.RemoveAll(
                      l => !showOverwriteTypes.Contains(l.Type) && localEntries.Any(e => e.Key == l.Key && !e.IsDone && relevantMapMarkers.Any(m => m.Type == e.Type)));

                    entries.RemoveAll(
                      e => !showOverwriteTypes.Contains(e.Type) && MapLabels.All(l => l.Type != e.Type) && !e.IsDone);
                    break;
            }
        }

        /// <summary>
        /// Filters in place, in this order: show_done, region_filter, zoomfilter on marker ranges,
        /// search_filter, switched-off types, and finally the MapFilterRule dependencies of each
        /// entry. Filter keys must be unique across groupings, because Dictionary.Add throws on a
        /// duplicate.
        /// </summary>
        private void FilterMapEntries(ref List<MapEntry> entries, ref List<MapLine> lines)
        {
            var specialFilter = new Dictionary<string, string>();
            var filter = new Dictionary<string, bool>();
            var todoFilter = new List<string>();

            _mapEntriesFilteredFromSearch = false;

            // Special entries keep their value as text and all others are cast to bool. A
            // show_overwrite entry not set to ByFilter puts every key of its group on the list
            // exempt from show_done.
            foreach (var filterSet in _mapFilterGroupings)
            {
                // SpecialFilter
                foreach (var filterEntry in filterSet.Entries.Where(e => e.Key != "show_overwrite" && e.IsSpecial))
                    specialFilter.Add(filterEntry.Key, filterEntry.CurrentValue.ToString());

                foreach (var filterEntry in filterSet.Entries.Where(e => e.Key != "show_overwrite" && !e.IsSpecial))
                    filter.Add(filterEntry.Key, (bool) filterEntry.CurrentValue);

                var forceFilter = filterSet.Entries.FirstOrDefault(e => e.Key == "show_overwrite");

                if (forceFilter != null && forceFilter.CurrentValue.ToString() != "ByFilter")
                    todoFilter.AddRange(filterSet.Entries.Select(e => e.Key).Where(e => e != "show_overwrite"));
            }

            if (specialFilter.ContainsKey("show_done"))
                ApplyShowDoneMapFilter(ref entries, ref lines, specialFilter["show_done"], todoFilter);

            if (specialFilter.ContainsKey("region_filter"))
            {
                var currentFilter = RegionFilters.FirstOrDefault(f => f.Key == specialFilter["region_filter"]);

                if (currentFilter != null && !string.IsNullOrEmpty(currentFilter.Polygon))
                {
                    // Entries outside the region polygon are removed, except labels. A line is
                    // removed only when its matching entry is collectable and outside the polygon,
                    // and lines are checked first because that check needs the entries before they
                    // are removed.
                    var polygon = new Polygon(new LinearRing(currentFilter.PolygonPoints.Select(p => new Coordinate(p[0], p[1])).ToArray()));

                    var localEntries = entries;

                    lines.RemoveAll(
                      l => localEntries.Any(e => e.Key == l.Key && !polygon.Contains(new NetTopologySuite.Geometries.Point(e.Longitude, e.Latitude)) &&
                                                 MapMarkers.Any(m => m.Type == e.Type && m.Collectable)));

                    entries.RemoveAll(
                      e => MapLabels.All(l => l.Type != e.Type) && !polygon.Contains(new NetTopologySuite.Geometries.Point(e.Longitude, e.Latitude)));
                }
            }

            // If zoomfilter is off and any marker has a visible range, markers are reloaded with
            // the range opened to 0..999999999, so every marker shows at every zoom. If zoomfilter
            // is on and all ranges are open, markers are reloaded, which brings back their stored
            // ranges. In all other cases the markers stay as they are.
            if (filter.ContainsKey("zoomfilter"))
            {
                if (!filter["zoomfilter"] && MapMarkers.Any(m => m.MinVisible > 0 || m.MaxVisible < 999999999) ||
                    filter["zoomfilter"] && MapMarkers.All(m => Math.Abs(m.MinVisible) < 0.001 && Math.Abs(m.MaxVisible - 999999999) < 0.001))
                {
                    var markers = _mapMarkerDatabaseRepository.GetAll().ToArray();

                    if (!filter["zoomfilter"])
                    {
                        foreach (var marker in markers)
                        {
                            marker.MinVisible = 0;
                            marker.MaxVisible = 999999999;
                        }
                    }

                    MapMarkers = markers;
                }
            }

            // With search_filter on and a search text, only matching entries and labels stay, and
            // lines bound to entries are removed. If nothing matches, the map is not narrowed by
            // the search.
            if (filter.ContainsKey("search_filter") && filter["search_filter"] && !string.IsNullOrEmpty(Filter))
            {
                var searchResults = ApplySearchFilterToMapEntries(entries);

                if (searchResults.Any())
                {
                    entries.RemoveAll(e => searchResults.All(r => r.Key != e.Key) && MapLabels.All(l => l.Type != e.Type));

                    lines.RemoveAll(l => l.BoundToEntry);

                    _mapEntriesFilteredFromSearch = true;
                }
            }

            // Every type that is switched off loses its entries and lines.
            foreach (var settingsPair in filter.Where(p => !p.Value))
            {
                entries.RemoveAll(e => e.Type == settingsPair.Key);
                lines.RemoveAll(e => e.Type == settingsPair.Key);
            }

            var filterEntriesToRemove = new List<MapEntry>();
            var doRepeat = false;

            // A MapFilterRule has the form name:value and is split at the first colon. An entry is
            // removed when name is a special filter set to a different value, when assigned_to
            // names a key that is absent or being removed, or when requires_filter names a bool
            // filter that is off. Passes repeat until one removes nothing, so if A is assigned_to
            // B and B is removed, A goes in the same pass or the next one.
            do
            {
                doRepeat = false;

                foreach (var filterEntry in entries.Where(e => !string.IsNullOrEmpty(e.MapFilterRule)))
                {
                    if (filterEntry.MapFilterRule.Contains(":"))
                    {
                        var filterParts = filterEntry.MapFilterRule.Split(new[] { ':' }, 2);

                        if (specialFilter.ContainsKey(filterParts[0]) && specialFilter[filterParts[0]] != filterParts[1])
                        {
                            filterEntriesToRemove.Add(filterEntry);
                            doRepeat = true;
                        }
                        else
                        {
                            if (filterParts[0] == "assigned_to" && (entries.All(e => e.Key != filterParts[1]) || filterEntriesToRemove.Any(e => e.Key == filterParts[1])))
                            {
                                filterEntriesToRemove.Add(filterEntry);
                                doRepeat = true;
                            }
                            else if (filterParts[0] == "requires_filter" && filter.ContainsKey(filterParts[1]) && !filter[filterParts[1]])
                            {
                                filterEntriesToRemove.Add(filterEntry);
                                doRepeat = true;
                            }
                        }
                    }
                }

                entries.RemoveAll(e => filterEntriesToRemove.Contains(e));

                filterEntriesToRemove.Clear();
            }
            while (doRepeat);
        }







        /// <summary>
        /// A type with no marker counts as not collectable.
        /// </summary>
        private bool MapEntryIsCollectable(MapEntry e)
        {
            return MapMarkers.FirstOrDefault(m => m.Type == e.Type)?.Collectable ?? false;
        }

        /// <summary>
        /// The progress JSON maps mode, then save slot, then entry key to a done flag. Each entry
        /// and line gets IsDone true only when its key is stored as true; with no data for the mode
        /// and slot, nothing changes. SelectedEntry is refreshed too, unless its key equals
        /// loadByEntryKey. _isProgressLoading stays set throughout, so these IsDone changes are not
        /// stored back.
        /// </summary>
        private List<MapEntry> LoadProgress(List<MapEntry> entries, List<MapLine> lines = null, string loadByEntryKey = null)
        {
            try
            {
                _isProgressLoading = true;

                // When this runs before the settings are set up, they are initialised with the
                // default mode.
                if (!_settings.AppSettingsFullyInitialized)
                {
                    var mode = Mvx.IoCProvider.Resolve<IModeDatabaseRepository>().GetDefault();
                    _settings.Init(mode);
                }

                var currentProgress =
                  JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.Progress);
                var currentMode = _settings.ActiveMode;
                var currentSaveSlot = _settings.ActiveSaveSlot;

                if (currentProgress != null && currentProgress.ContainsKey(currentMode) &&
                    currentProgress[currentMode]?.ContainsKey(currentSaveSlot) == true)
                {
                    foreach (var entry in entries)
                        entry.IsDone = currentProgress[currentMode][currentSaveSlot].ContainsKey(entry.Key) &&
                                       currentProgress[currentMode][currentSaveSlot][entry.Key];

                    if (lines != null && lines.Any())
                    {
                        foreach (var line in lines)
                            line.IsDone = currentProgress[currentMode][currentSaveSlot].ContainsKey(line.Key) &&
                                          currentProgress[currentMode][currentSaveSlot][line.Key];
                    }

                    if (SelectedEntry != null)
                    {
                        if (string.IsNullOrEmpty(loadByEntryKey) || SelectedEntry.Key != loadByEntryKey)
                            SelectedEntry.IsDone = currentProgress[currentMode][currentSaveSlot]
                                .ContainsKey(SelectedEntry.Key) &&
                                                   currentProgress[currentMode][currentSaveSlot][SelectedEntry.Key];
                    }
                }

                return entries;
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        /// <summary>
        /// Same lookup as LoadProgress, for a single entry that is not in MapEntries.
        /// </summary>
        private void LoadSingleProgress(MapEntry entry)
        {
            try
            {
                _isProgressLoading = true;

                var currentProgress =
                  JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.Progress);
                var currentMode = _settings.ActiveMode;
                var currentSaveSlot = _settings.ActiveSaveSlot;

                if (currentProgress != null && currentProgress.ContainsKey(currentMode) &&
                    currentProgress[currentMode]?.ContainsKey(currentSaveSlot) == true)
                {
                    entry.IsDone = currentProgress[currentMode][currentSaveSlot].ContainsKey(entry.Key) &&
                                   currentProgress[currentMode][currentSaveSlot][entry.Key];
                }
            }
            finally
            {
                _isProgressLoading = false;
            }
        }

        /// <summary>
        /// Merges into the stored progress for the active mode and slot: every done entry in
        /// MapEntries, plus the given key and value. Keys are only added or overwritten, never
        /// removed, so a stored key other than the given one keeps its older value. Nothing is
        /// saved when the stored progress deserializes to null, and the result is serialized with
        /// BooleanJsonConverter.
        /// </summary>
        private async Task StoreProgress(string key, bool value)
        {
            if (_isProgressLoading)
                return;

            var existingProgress = new Dictionary<string, bool>();

            foreach (var doneEntry in MapEntries.Where(e => e.IsDone))
            {
                if (!existingProgress.ContainsKey(doneEntry.Key))
                    existingProgress.Add(doneEntry.Key, doneEntry.IsDone);
                else if (!existingProgress[doneEntry.Key])
                    existingProgress[doneEntry.Key] = doneEntry.IsDone;
            }

            if (existingProgress.ContainsKey(key))
                existingProgress[key] = value;
            else
                existingProgress.Add(key, value);

            var currentProgress =
              JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.Progress);
            var currentMode = _settings.ActiveMode;
            var currentSaveSlot = _settings.ActiveSaveSlot;

            if (currentProgress != null)
            {
                if (currentProgress.ContainsKey(currentMode))
                {
                    if (currentProgress[currentMode].ContainsKey(currentSaveSlot))
                    {
                        foreach (var kv in existingProgress)
                        {
                            if (currentProgress[currentMode][currentSaveSlot].ContainsKey(kv.Key))
                                currentProgress[currentMode][currentSaveSlot][kv.Key] = kv.Value;
                            else
                                currentProgress[currentMode][currentSaveSlot].Add(kv.Key, kv.Value);
                        }
                    }
                    else
                    {
                        // A new save slot takes the collected dictionary exactly as it is.
                        currentProgress[currentMode].Add(currentSaveSlot, existingProgress);
                    }
                }
                else
                {
                    currentProgress.Add(currentMode,
                                        new Dictionary<int, IDictionary<string, bool>>
                                        {
                                          {
                                            currentSaveSlot,
                                            existingProgress
                                          }
                                        });
                }


                var newProgressString = JsonConvert.SerializeObject(currentProgress, new BooleanJsonConverter());

                _settings.SetProgress("Progress", newProgressString);

            }
        }

        #endregion


        #region Notifications

        /// <summary>
        /// Reloads the entries on ProgressChanged or UserMarkersChanged. The strong reference keeps
        /// the handler alive until it is unsubscribed, and the null check prevents a second
        /// subscription.
        /// </summary>
        private void RegisterProgressChangedSubscription()
        {
            if (_progressChangedSubscriptionToken == null)
            {
                _progressChangedSubscriptionToken = _messenger.Subscribe<AppEvent>(async e =>
                {
                    if (e.Event == AppEvent.OccuredEvent.ProgressChanged || e.Event == AppEvent.OccuredEvent.UserMarkersChanged)
                        await UpdateMapEntries();
                }, MvxReference.Strong);
            }
        }

        private void UnregisterProgressChangedSubscription()
        {
            if (_progressChangedSubscriptionToken != null)
            {
                _messenger.Unsubscribe<AppEvent>(_progressChangedSubscriptionToken);
                _progressChangedSubscriptionToken = null;
            }
        }

        /// <summary>
        /// Attaches the handler to each entry once. The flag blocks a second attach, and a null or
        /// empty MapEntries attaches nothing and leaves the flag false.
        /// </summary>
        private void RegisterMapEntriesPropertyChanged()
        {
            if (MapEntries != null && MapEntries.Any())
            {
                if (!_entryPropertyChangedRegistered)
                {
                    _entryPropertyChangedRegistered = true;
                    foreach (var t in MapEntries)
                        t.PropertyChanged += OnEntryPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Detaching must happen while MapEntries still holds the same instances, which is why
        /// alsoUnsetMapEntries clears the array only afterwards.
        /// </summary>
        private void UnregisterMapEntriesPropertyChanged(bool alsoUnsetMapEntries = false)
        {
            if (MapEntries != null && MapEntries.Any())
            {
                if (_entryPropertyChangedRegistered)
                {
                    foreach (var t in MapEntries)
                        t.PropertyChanged -= OnEntryPropertyChanged;

                    _entryPropertyChangedRegistered = false;
                }
            }

            if (alsoUnsetMapEntries)
                MapEntries = null;
        }

        /// <summary>
        /// Used only for a SelectedEntry that is not in MapEntries, so its IsDone changes still
        /// reach OnEntryPropertyChanged.
        /// </summary>
        private void RegisterSelectedEntryPropertyChanged()
        {
            if (SelectedEntry != null)
            {
                if (!_selectedEntryEventRegistered)
                {
                    SelectedEntry.PropertyChanged += OnEntryPropertyChanged;
                    _selectedEntryEventRegistered = true;
                }
            }
        }

        private void UnregisterSelectedEntryPropertyChanged()
        {
            if (SelectedEntry != null)
            {
                if (_selectedEntryEventRegistered)
                {
                    SelectedEntry.PropertyChanged -= OnEntryPropertyChanged;
                    _selectedEntryEventRegistered = false;
                }
            }
        }





        /// <summary>
        /// Handles an IsDone change on a background task. It stores the change and copies it to
        /// other entries with the same key. It then reapplies the show_done filter, or, when
        /// show_done is All or absent, asks the view through UpdateLayerForType to redraw only that
        /// type. Changes made while progress is loading are ignored.
        /// </summary>
        private void OnEntryPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(MapEntry.IsDone))
            {
                if (_isProgressLoading)
                    return;

                var entry = sender as MapEntry;

                if (entry == null)
                    return;

                Task.Run(async () =>
                {
                    try
                    {
                        ShowLoading = true;
                        // The progress subscription is dropped during the store, so a
                        // ProgressChanged message arriving meanwhile does not start a full reload.
                        // It is registered again once the filter step is done.
                        UnregisterProgressChangedSubscription();

                        await StoreProgress(entry.Key, entry.IsDone);



                        // A concurrent reload may have cleared MapEntries, so this waits up to 30
                        // steps of 10 ms for it to return.
                        for (var i = 0; i < 30 && MapEntries == null; i++)
                            await Task.Delay(10);

                        if (MapEntries != null && MapEntries.Any(e => e.Key == entry.Key && e.IsDone != entry.IsDone))
                        {
                            // Handlers are detached while the value is copied, so the copies do
                            // not each trigger this handler again.
                            UnregisterMapEntriesPropertyChanged();

                            foreach (var mapEntry in MapEntries.Where(e => e.Key == entry.Key && e.IsDone != entry.IsDone))
                                mapEntry.IsDone = entry.IsDone;

                            RegisterMapEntriesPropertyChanged();
                        }

                        var showDone = string.Empty;

                        foreach (var filterSet in _mapFilterGroupings)
                        {
                            foreach (var filterEntry in filterSet.Entries.Where(e => e.IsSpecial && e.Key == "show_done"))
                            {
                                showDone = filterEntry.CurrentValue.ToString();
                                break;
                            }

                            if (!string.IsNullOrEmpty(showDone))
                                break;
                        }


                        // With show_done set to Undone or Done, the toggled entry may now need
                        // hiding or showing. If it is in the current arrays, the filter is
                        // reapplied to copies of them without a reload. Otherwise a full
                        // UpdateMapEntries runs, which can bring back an entry that was filtered
                        // out.
                        if (!string.IsNullOrEmpty(showDone) && showDone != "All")
                        {
                            if (!string.IsNullOrEmpty(showDone) && MapEntries != null && MapLines != null && MapEntries.Any(e => e.Key == entry.Key))
                            {
                                var entries = MapEntries.ToList();
                                var lines = MapLines.ToList();
                                var todoFilter = new List<string>();

                                foreach (var filterSet in _mapFilterGroupings)
                                {
                                    var forceFilter = filterSet.Entries.FirstOrDefault(e => e.Key == "show_overwrite");

                                    if (forceFilter != null && forceFilter.CurrentValue.ToString() != "ByFilter")
                                        todoFilter.AddRange(filterSet.Entries.Select(e => e.Key).Where(e => e != "show_overwrite"));
                                }

                                ApplyShowDoneMapFilter(ref entries, ref lines, showDone, todoFilter);

                                UnregisterMapEntriesPropertyChanged(true);

                                MapLines = lines.ToArray();
                                MapEntries = entries.ToArray();

                                RegisterMapEntriesPropertyChanged();
                            }
                            else
                            {
                                await UpdateMapEntries();
                            }
                        }
                        else
                        {
                            UpdateLayerForType?.Invoke(this, entry.Type);
                        }

                        RegisterProgressChangedSubscription();

                        // A SelectedEntry that is no longer in MapEntries needs its own handler,
                        // and one that is back in MapEntries must lose it, so each change is
                        // handled exactly once.
                        if (SelectedEntry != null && MapEntries != null)
                        {
                            if (!_selectedEntryEventRegistered && MapEntries.All(e => e.ID != SelectedEntry.ID))
                            {
                                RegisterSelectedEntryPropertyChanged();
                            }

                            if (_selectedEntryEventRegistered && MapEntries.Any(e => e.ID == SelectedEntry.ID))
                            {
                                UnregisterSelectedEntryPropertyChanged();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                    }
                    finally
                    {
                        // Every tenth change forces a garbage collection and resets the counter.
                        if (++_progressStateChangeCounter % 10 == 0)
                        {
                            _progressStateChangeCounter = 0;
                            GC.Collect();
                        }

                        ShowLoading = false;
                    }
                });
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Disposes both subscription tokens. The entry handlers are detached in ViewDisappeared,
        /// not here.
        /// </summary>
        public void Dispose()
        {
            _progressChangedSubscriptionToken?.Dispose();
            _sleepModeSubscriptionToken?.Dispose();
        }

        #endregion
    }
}
