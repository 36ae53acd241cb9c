/*
 * Shows one checklist tab of collectable map entries, filtered, ordered and grouped for display.
 * Prepare receives the entries and picks a grouping key selector: by mode, by a region worked out
 * from polygon containment, by type, by map group, by a named property read through reflection, or
 * by map. Initialize restores this tab's display settings from ChecklistSettings under keys
 * prefixed with GroupKey, then runs SearchCommand. SearchCommand filters by done state and search
 * text, orders the entries, groups them and sorts the groups into UngroupedData and Data. Prepare
 * must run before Initialize or any property read, because search, Details and ProgressText all
 * read _allData and _groupFilter.
 */
using Acr.UserDialogs;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class CollectableGroupingViewModel : MvxViewModel<CollectableRootViewModel.CollectableDataModel>, ICollectableTabViewModel, ITitleTabViewModel, IDisposable
    {
        private readonly IAppSettings _appSettings;
        private readonly IMvxNavigationService _navigationService;

        private readonly IProgressDialog _progressDialog;

        /// <summary>
        /// Key selector chosen in Prepare and passed to GroupBy in GroupData; it stays null until
        /// Prepare has run.
        /// </summary>
        private Func<MapEntry, string> _groupFilter;
        /// <summary>
        /// Every entry handed to Prepare. Counts, done filtering and ShowEntry lookups all read
        /// this array, never the filtered views.
        /// </summary>
        private MapEntry[] _allData;

        private string _titleKey;
        private string _groupingKey;
        private string _header;
        private string _footer;
        private string _sortBy;
        private string _filter;

        /// <summary>
        /// ShowDoneIndex 0 shows all entries, 1 only entries not done, 2 only done ones.
        /// SortOrderIndex 0 keeps natural or ascending order; any other value reverses or sorts
        /// descending.
        /// </summary>
        private int _showDoneIndex = 0;
        private int _sortOrderIndex = 0;
        private bool _groupEntries = true;

        /// <summary>
        /// Raised by ShowEntry with the matching entry from _allData, so the view can scroll to it.
        /// </summary>
        public event ScrollToMapEntryHandler ScrollToMapEntry;

        private string _groupKey;

        public string GroupKey
        {
            get => _groupKey;
            private set
            {
                if (string.Equals(_groupKey, value, StringComparison.Ordinal))
                    return;

                _groupKey = value;
                RaisePropertyChanged(() => GroupKey);
            }
        }

        public string Filter
        {
            get => _filter;
            set
            {
                // Clearing the filter re-runs the search at once. Non-empty text only takes effect
                // when SearchCommand is executed separately.
                if (_filter != value)
                {
                    _filter = value;
                    RaisePropertyChanged(() => Filter);

                    if (string.IsNullOrEmpty(_filter))
                        SearchCommand.Execute();
                }
            }
        }

        /// <summary>
        /// The parent title and the tab title both resolve the same resource key built in Prepare.
        /// </summary>
        public string ParentTitle => TabTitle;
        public string TabTitle => AppResources.ResourceManager.GetString(_titleKey);
        /// <summary>
        /// Percentage of entries marked done, to two decimals. For example, with 200 entries and 50
        /// done: (100 / 200) * 50 = 25.00%.
        /// </summary>
        public string Details => $"{(100f / _allData.Count()) * _allData.Count(d => d.IsDone):F2}%";

        public string ProgressText
        {
            get
            {
                var total = _allData.Count();
                // Both numbers are zero-padded to the digit count of the total. For example, 7
                // done of 120 gives "007 / 120".
                var digits = total.ToString().Length;
                return string.Format("{0:D" + digits + "} / {1:D" + digits + "}", _allData.Count(d => d.IsDone), total);
            }
        }

        private string _icon;

        public string Icon
        {
            get => _icon;
            private set
            {
                if (string.Equals(_icon, value, StringComparison.Ordinal))
                    return;

                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }


        private MapEntry _selectedEntry;

        public MapEntry SelectedEntry
        {
            get => _selectedEntry;
            set
            {
                if (Equals(_selectedEntry, value))
                    return;

                _selectedEntry = value;
                RaisePropertyChanged(() => SelectedEntry);
            }
        }

        private bool _showEntryPopup;

        public bool ShowEntryPopup
        {
            get => _showEntryPopup;
            set
            {
                if (_showEntryPopup == value)
                    return;

                _showEntryPopup = value;
                RaisePropertyChanged(() => ShowEntryPopup);
            }
        }

        private bool _showSettingsPopup;

        public bool ShowSettingsPopup
        {
            get => _showSettingsPopup;
            private set
            {
                if (_showSettingsPopup == value)
                    return;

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
                    return;

                _showDoneIndex = value;
                RaisePropertyChanged(() => ShowDoneIndex);
                // A change re-runs the search without the loading dialog.
                SearchCommand.Execute(false);
            }
        }

        public int SortOrderIndex
        {
            get => _sortOrderIndex;
            set
            {
                if (_sortOrderIndex == value)
                    return;

                _sortOrderIndex = value;
                RaisePropertyChanged(() => SortOrderIndex);
                SearchCommand.Execute(false);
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
                // Does not re-run the search. Both UngroupedData and Data are always rebuilt
                // together, so the view can switch between them.
                RaisePropertyChanged(() => GroupEntries);
            }
        }

        /// <summary>
        /// A null or empty key yields null, not a resource lookup.
        /// </summary>
        public string Header => string.IsNullOrEmpty(_header) ? null : AppResources.ResourceManager.GetString(_header);
        public string Footer => string.IsNullOrEmpty(_footer) ? null : AppResources.ResourceManager.GetString(_footer);

        private MapEntry[] _ungroupedData;

        public MapEntry[] UngroupedData
        {
            get => _ungroupedData;
            private set
            {
                if (Equals(_ungroupedData, value))
                    return;

                _ungroupedData = value;
                RaisePropertyChanged(() => UngroupedData);
            }
        }

        private MapEntryGroup[] _data;

        public MapEntryGroup[] Data
        {
            get => _data;
            private set
            {
                if (Equals(_data, value))
                    return;

                _data = value;
                RaisePropertyChanged(() => Data);
            }
        }

        /// <summary>
        /// The bool argument controls whether the loading dialog may be shown during the search.
        /// </summary>
        public MvxCommand<bool> SearchCommand { get; }
        public MvxAsyncCommand<MapEntry> OpenGuideCommand { get; }

        public MvxAsyncCommand<MapEntry> NavigateToMapCommand { get; }
        public MvxCommand HideMapEntryCommand { get; }

        private MvxCommand _showSettingsCommand;

        public MvxCommand ShowSettingsCommand
        {
            get => _showSettingsCommand;
            set
            {
                if (Equals(_showSettingsCommand, value))
                    return;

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
                    return;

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
                    return;

                _hideSettingsCommand = value;
                RaisePropertyChanged(() => HideSettingsCommand);
            }
        }

        public CollectableGroupingViewModel(IUserDialogs userDialogs, IAppSettings appSettings, IMvxNavigationService navigationService)
        {
            _appSettings = appSettings;
            _navigationService = navigationService;
            _progressDialog = userDialogs.Progress(new ProgressDialogConfig()
            {
                Title = AppResources.ProgressDialog_Loading,
                IsDeterministic = false,
                AutoShow = false
            });

            SearchCommand = new MvxCommand<bool>(OnSearchCommandExecute);
            // The guide command is enabled only for an entry that has a non-null Guide.
            OpenGuideCommand = new MvxAsyncCommand<MapEntry>(OnOpenGuideCommandExecute, entry => entry?.Guide != null);

            NavigateToMapCommand = new MvxAsyncCommand<MapEntry>(OnNavigateToMapCommandExecute);
            HideMapEntryCommand = new MvxCommand(OnHideMapEntryCommandExecute);

            ShowSettingsCommand = new MvxCommand(() => ShowSettingsPopup = true);
            ResetSettingsCommand = new MvxCommand(OnResetSettingsCommandExecute);
            HideSettingsCommand = new MvxCommand(OnHideSettingsCommandExecute);
        }

        public override void Prepare(CollectableRootViewModel.CollectableDataModel parameter)
        {
            // Materialised once so that later counts and filters don't enumerate the parameter's
            // sequence again.
            _allData = parameter.Data.ToArray();
            // Resource key of the title. For example, Key "chests" gives
            // "CollectablePage_chests_Title".
            _titleKey = "CollectablePage_" + parameter.Key + "_Title";
            _groupingKey = parameter.GroupBy;
            _header = parameter.Header;
            _footer = parameter.Footer;
            _sortBy = parameter.SortBy;
            GroupKey = parameter.Key;

            // Grouping names are matched case-insensitively. A null GroupBy falls to the default
            // branch and groups by Map.
            switch (_groupingKey?.ToLower())
            {
                case "mode":
                    _groupFilter = (e) => e.Mode;
                    break;
                case "region":
                    // Regions are loaded once. Each entry then gets the key of the first region,
                    // in repository order, whose polygon contains it. If regions overlap, the
                    // earlier one wins.
                    var regionFilters = Mvx.IoCProvider.Resolve<IRegionFilterDatabaseRepository>().GetAll().ToArray();
                    foreach (var data in _allData)
                    {
                        // Each polygon point is read as [x, y], and the entry is tested as
                        // Point(Longitude, Latitude), so the polygon data must be stored longitude
                        // first.
                        var region = regionFilters.FirstOrDefault(r => new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(r.PolygonPoints.Select(p => new NetTopologySuite.Geometries.Coordinate(p[0], p[1])).ToArray())).Contains(new NetTopologySuite.Geometries.Point(data.Longitude, data.Latitude)))?.Key;
                        // Entries whose Type contains "hidden_" and entries that fall inside no
                        // region are grouped under "DB_COMMON_UNKNOWN".
                        var regionKey = data.Type.Contains("hidden_") || string.IsNullOrEmpty(region) ? "DB_COMMON_UNKNOWN" : "MapFilterEntry_region_filter_" + region;
                        // The computed key is written onto the entry objects themselves, and the
                        // region grouping selector reads it back from ExtraData.
                        data.ExtraData = regionKey;
                    }

                    _groupFilter = (e) => e.ExtraData;
                    break;
                case "type":
                    _groupFilter = (e) => e.Type;
                    break;
                case "map_group":
                    _groupFilter = (e) => e.MapGroup;
                    break;
                default:
                    // "property:Name" groups by the ToString of the entry's runtime property Name.
                    // A missing property or a null value gives a null key, and all such entries
                    // share one group.
                    if (!string.IsNullOrEmpty(_groupingKey) && _groupingKey.StartsWith("property:"))
                        _groupFilter = (e) => e.GetType().GetProperty(_groupingKey.Replace("property:", string.Empty))?.GetValue(e)?.ToString();
                    else
                        _groupFilter = (e) => e.Map;
                    break;
            }

            // The icon file name follows the same key. For example, "chests" gives
            // "Tab_chests.png".
            Icon = "Tab_" + parameter.Key + ".png";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Saved values are written into the backing fields, not through the setters, so
            // restoring them triggers no searches. A single search with the loading dialog runs at
            // the end instead.
            var showDone = _appSettings.ChecklistSettings[$"{GroupKey}::ShowDoneIndex"];
            if (showDone != null)
                int.TryParse(showDone.ToString(), out _showDoneIndex);

            var sortOrder = _appSettings.ChecklistSettings[$"{GroupKey}::SortOrderIndex"];
            if (sortOrder != null)
                int.TryParse(sortOrder.ToString(), out _sortOrderIndex);

            var groupEntries = _appSettings.ChecklistSettings[$"{GroupKey}::GroupEntries"];
            if (groupEntries != null)
                bool.TryParse(groupEntries.ToString(), out _groupEntries);

            SearchCommand.Execute(true);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Refreshes the progress texts from the current IsDone values each time the view
            // appears.
            ProgressChanged();
        }

        public void ShowEntry(MapEntry entry)
        {
            // Only one entry stays active. All are cleared first, then the entry in _allData with
            // the same Key is marked. That may be a different instance from the argument.
            foreach (var activeData in _allData.Where(e => e.IsActive))
                activeData.IsActive = false;

            var dataEntry = _allData.FirstOrDefault(d => d.Key == entry.Key);
            // For an unknown key, every entry ends up inactive and no scroll event is raised.
            if (dataEntry != null)
            {
                dataEntry.IsActive = true;
                ScrollToMapEntry?.Invoke(this, dataEntry);
            }
        }

        public void ProgressChanged()
        {
            RaisePropertyChanged(() => ProgressText);
            RaisePropertyChanged(() => Details);

            // When results are filtered by done state, a change in done state can move entries in
            // or out of the list, so the search is run again.
            if (ShowDoneIndex > 0)
                SearchCommand.Execute(false);
        }

        private void OnSearchCommandExecute(bool showLoading)
        {
            try
            {
                // The dialog is shown only after the app has loaded and when the caller asks for
                // it. The finally block hides it even if filtering throws.
                if (FormsApp.ApplicationLoaded && showLoading)
                    _progressDialog.Show();

                var data = _allData.AsEnumerable();
                switch (ShowDoneIndex)
                {
                    case 1:
                        data = data.Where(e => !e.IsDone);
                        break;

                    case 2:
                        data = data.Where(e => e.IsDone);
                        break;
                }

                // Steps run in this order: done-state filter, text match, optional reversal.
                // Grouping then works on the already reversed list, so entries inside each group
                // follow that same order.
                UngroupedData = SortUngroupedData(data.Where(d => d.DoesMatch(Filter))).ToArray();
                // GroupBy keeps the order in which keys first appear, so group order without a
                // SortBy comes from entry order.
                Data = SortData(GroupData(UngroupedData)).ToArray();
            }
            finally
            {
                if (_progressDialog.IsShowing)
                    _progressDialog.Hide();
            }
        }

        private async Task OnOpenGuideCommandExecute(MapEntry entry)
        {
            // Any Guide starting with "http" (including https) opens in the system browser, tinted
            // with the app's theme colours. Any other value is passed to the navigation service as
            // a navigation path.
            if (entry.Guide.StartsWith("http"))
            {
                await Browser.OpenAsync(entry.Guide, new BrowserLaunchOptions()
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = (System.Drawing.Color)(Xamarin.Forms.Color)Application.Current.Resources["PrimaryDarkColor"],
                    PreferredControlColor = (System.Drawing.Color)(Xamarin.Forms.Color)Application.Current.Resources["DefaultTextColor"]
                });
            }
            else
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(entry.Guide);
        }

        private async Task OnNavigateToMapCommandExecute(MapEntry entry)
        {
            // The map page is opened for the entry's Map, then polled every 250 ms until
            // MapViewModel.IsLoaded. At least one delay always passes, even if the map is already
            // loaded.
            await _navigationService.Navigate<MapViewModel, string>(entry.Map);

            do
                await Task.Delay(250);
            while (!MapViewModel.IsLoaded);

            // An extra 250 ms pause after loading, before the active map view model is asked to
            // show the entry.
            await Task.Delay(250);

            var vm = FormsApp.GetCurrentActiveViewModel<MapViewModel>();
            // If no MapViewModel is currently active, nothing is shown.
            if (vm != null)
                await vm.ShowEntryAsync(entry, true, true);
        }

        private void OnHideMapEntryCommandExecute()
        {
            ShowEntryPopup = false;
        }

        private void OnResetSettingsCommandExecute()
        {
            // Backing fields are set directly so only one search runs. GroupEntries goes through
            // its setter because it triggers no search.
            _showDoneIndex = 0;
            _sortOrderIndex = 0;
            GroupEntries = true;

            SearchCommand.Execute(false);

            // Hiding the settings also stores the reset defaults. RaiseAllPropertiesChanged then
            // notifies the indices whose setters were bypassed.
            HideSettingsCommand.Execute();
            RaiseAllPropertiesChanged();
        }

        private void OnHideSettingsCommandExecute()
        {
            // The three settings are stored per tab under "{GroupKey}::..." keys, matching those
            // Initialize reads. The dictionary is assigned back to the property so the update goes
            // through its setter.
            var d = _appSettings.ChecklistSettings;
            d[$"{GroupKey}::ShowDoneIndex"] = ShowDoneIndex;
            d[$"{GroupKey}::SortOrderIndex"] = SortOrderIndex;
            d[$"{GroupKey}::GroupEntries"] = GroupEntries;
            _appSettings.ChecklistSettings = d;
            ShowSettingsPopup = false;
        }

        private IEnumerable<MapEntry> SortUngroupedData(IEnumerable<MapEntry> data)
        {
            // No field sorting applies to ungrouped entries. A non-zero SortOrderIndex only
            // reverses their given order.
            switch (SortOrderIndex)
            {
                case 0:
                    return data;

                default:
                    return data.Reverse();
            }
        }

        private IEnumerable<MapEntryGroup> SortData(IEnumerable<MapEntryGroup> data)
        {
            // SortBy is trimmed and matched case-insensitively against title, map, map_group and
            // type. For example, groups titled A, B, C with SortOrderIndex 1 and SortBy "title"
            // come out as C, B, A.
            if (!string.IsNullOrEmpty(_sortBy))
            {
                switch (_sortBy.ToLower().Trim())
                {
                    case "title":
                        switch (SortOrderIndex)
                        {
                            case 0: return data.OrderBy(d => d.Title);
                            default: return data.OrderByDescending(d => d.Title);
                        }

                    case "map":
                        switch (SortOrderIndex)
                        {
                            case 0: return data.OrderBy(d => d.Map);
                            default: return data.OrderByDescending(d => d.Map);
                        }

                    case "map_group":
                        switch (SortOrderIndex)
                        {
                            case 0: return data.OrderBy(d => d.MapGroup);
                            default: return data.OrderByDescending(d => d.MapGroup);
                        }

                    case "type":
                        switch (SortOrderIndex)
                        {
                            case 0: return data.OrderBy(d => d.Type);
                            default: return data.OrderByDescending(d => d.Type);
                        }
                }
            }

            // An empty or unrecognised SortBy keeps the first-appearance order of the groups,
            // reversed when SortOrderIndex is non-zero.
            switch (SortOrderIndex)
            {
                case 0:
                    return data;

                default:
                    return data.Reverse();
            }
        }

        private IEnumerable<MapEntryGroup> GroupData(IEnumerable<MapEntry> data)
        {
            // A lazy iterator that wraps each key group in a MapEntryGroup built with the grouping
            // name. Entries are added in the order they appear.
            foreach (var group in data.GroupBy(_groupFilter))
            {
                var g = new MapEntryGroup(_groupingKey);
                foreach (var entry in group)
                    g.Add(entry);

                yield return g;
            }
        }

        public void Dispose()
        {
            // Releases the progress dialog created in the constructor.
            _progressDialog?.Dispose();
        }
    }
}
