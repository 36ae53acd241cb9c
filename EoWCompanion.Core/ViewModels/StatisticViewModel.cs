/*
 * Builds collection statistics from local repositories. Each map entry, echo and automaton first
 * gets its done flag from JSON progress stored in settings for the active mode and save slot, and
 * the entries are then counted per statistic mapping. The result, published through Statistics, is
 * a summary group first, followed by one group per map group. Initialize loads once. While the
 * view is visible, a messenger subscription reloads everything whenever one of three progress
 * events arrives, and ViewDisappeared removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.Resources;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace EoWCompanion.Core.ViewModels
{
    public class StatisticViewModel : MvxViewModel, IDisposable
    {
        private readonly IAppSettings _settings;
        private readonly IMvxMessenger _messenger;
        private readonly IMapEntryDatabaseRepository _mapEntryDatabaseRepository;
        private readonly IRegionFilterDatabaseRepository _regionFilterDatabaseRepository;
        private readonly IStatisticMappingDatabaseRepository _statisticMappingDatabaseRepository;
        private readonly IEchoEntryDatabaseRepository _echoEntryDatabaseRepository;
        private readonly IAutomatonsDatabaseRepository _automatonsDatabaseRepository;
        private MvxSubscriptionToken _subscriptionToken;
        /// <summary>
        /// Static, so region filters are read from the database once and then shared by every later
        /// instance.
        /// </summary>
        private static RegionFilter[] _regionFilters;

        public StatisticViewModel(IAppSettings settings, IMvxMessenger messenger, IMapEntryDatabaseRepository mapEntryDatabaseRepository, IRegionFilterDatabaseRepository regionFilterDatabaseRepository, IStatisticMappingDatabaseRepository statisticMappingDatabaseRepository, IEchoEntryDatabaseRepository echoEntryDatabaseRepository, IAutomatonsDatabaseRepository automatonsDatabaseRepository)
        {
            _settings = settings;
            _messenger = messenger;
            _mapEntryDatabaseRepository = mapEntryDatabaseRepository;
            _regionFilterDatabaseRepository = regionFilterDatabaseRepository;
            _statisticMappingDatabaseRepository = statisticMappingDatabaseRepository;
            _echoEntryDatabaseRepository = echoEntryDatabaseRepository;
            _automatonsDatabaseRepository = automatonsDatabaseRepository;
        }

        private StatisticGroup[] _statistics;
        public StatisticGroup[] Statistics
        {
            get => _statistics;

            private set
            {
                if (Equals(_statistics, value))
                {
                    return;
                }

                _statistics = value;
                RaisePropertyChanged(() => Statistics);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (_regionFilters == null)
                _regionFilters = (await _regionFilterDatabaseRepository.GetAllAsync()).ToArray();
            
            await LoadStatistic();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Subscribed on each appearance and removed in ViewDisappeared, so reloads happen only
            // while the view is visible.
            _subscriptionToken = _messenger.Subscribe<AppEvent>(async e =>
            {
                if (e.Event == AppEvent.OccuredEvent.ProgressChanged || e.Event ==  AppEvent.OccuredEvent.EchoProgressChanged || e.Event ==  AppEvent.OccuredEvent.AutomatonProgressChanged)
                {
                    await LoadStatistic();
                }
            });
        }

        public override void ViewDisappeared()
        {
            if (_subscriptionToken != null)
            {
                // The token is cleared after unsubscribing, so a second disappearance does
                // nothing.
                _messenger.Unsubscribe<AppEvent>(_subscriptionToken);
                _subscriptionToken = null;
            }

            base.ViewDisappeared();
        }

        /// <summary>
        /// Map entries are grouped by MapGroup. Each group's title comes from the resource named
        /// "MapName_" followed by the group value, read from the group's first entry.
        /// </summary>
        private readonly Func<MapEntry, string> _statisticGrouping = e => e.MapGroup;
        private readonly Func<MapEntry, string> _groupName = e => AppResources.ResourceManager.GetString($"MapName_{e.MapGroup}");

        private async Task LoadStatistic()
        {
            // Entries must get their done flags from LoadProgress before any counting below.
            var entries = (await _mapEntryDatabaseRepository.GetAllAsync()).ToArray();
            
            var mappings = (await _statisticMappingDatabaseRepository.GetAllAsync()).ToArray();
            
            LoadProgress(entries);
            
            var statistics = new List<StatisticGroup>();
            
            if (_statisticGrouping != null && _groupName != null)
            {
                // Each map group gets one row per mapping, ordered by SortOrder with ties broken
                // by localized name. A row counts the group's entries whose Type is in the
                // mapping's AssignedTypesArray. For example, 5 entries of which 3 have a matching
                // type and 2 of those are done give Total 3 and Collected 2. Mappings with no
                // match add no row, and groups with no rows are dropped.
                foreach (var g in entries.GroupBy(_statisticGrouping))
                {
                    var group = new StatisticGroup(_groupName(g.First()));
                    foreach (var mapping in mappings.OrderBy(m => m.SortOrder).ThenBy(m => AppResources.ResourceManager.GetString(m.Name)))
                    {
                        var groupEntries = g.Where(e => mapping.AssignedTypesArray.Contains(e.Type)).ToArray();
                        if (groupEntries.Any())
                        {
                            group.Add(new StatisticEntry(mapping.Icon, AppResources.ResourceManager.GetString(mapping.Name), groupEntries.Count())
                            {
                                Collected = groupEntries.Count(e => e.IsDone)
                            });
                        }
                    }
                    
                    if (group.Any())
                    {
                        statistics.Add(group);
                    }
                }
            }

            // The summary uses the same mapping rows over all map entries, then always appends one
            // echo row and one automaton row. It is therefore never empty and is always inserted
            // first.
            var group2 = new StatisticGroup(AppResources.Statistic_Summary);
            foreach (var mapping in mappings.OrderBy(m => m.SortOrder).ThenBy(m => AppResources.ResourceManager.GetString(m.Name)))
            {
                var groupEntries = entries.Where(e => mapping.AssignedTypesArray.Contains(e.Type)).ToArray();
                if (groupEntries.Any())
                {
                    group2.Add(new StatisticEntry(mapping.Icon, AppResources.ResourceManager.GetString(mapping.Name), groupEntries.Count())
                    {
                        Collected = groupEntries.Count(e => e.IsDone)
                    });
                }
            }

            // Echoes and automatons get their done flags before they are counted.
            var echoes = (await _echoEntryDatabaseRepository.GetAllAsync()).ToArray();
            LoadProgress(echoes);
            
            group2.Add(new StatisticEntry("echo", AppResources.EchoesPage_Title, echoes.Length)
            {
                Collected = echoes.Count(e => e.IsDone)
            });
            
            var automatons = (await _automatonsDatabaseRepository.GetAllAsync()).ToArray();
            LoadProgress(automatons);
            
            group2.Add(new StatisticEntry("automaton", AppResources.AutomatonsPage_Title, automatons.Length)
            {
                Collected = automatons.Count(e => e.IsDone)
            });

            if (group2.Any())
            {
                statistics.Insert(0, group2);
            }

            Statistics = statistics.ToArray();
        }

        /// <summary>
        /// The progress JSON maps mode to save slot to entry key to done flag. An entry is done
        /// only if its key exists and is true for the active mode and slot. A null JSON result or a
        /// missing mode or slot leaves every IsDone untouched.
        /// </summary>
        private void LoadProgress(MapEntry[] entries)
        {
            var statistics = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.Progress);
            var mode = _settings.ActiveMode;
            var slot = _settings.ActiveSaveSlot;

            if (statistics != null && statistics.ContainsKey(mode))
            {
                if (statistics[mode]?.ContainsKey(slot) ?? false)
                {
                    foreach (var entry in entries)
                    {
                        entry.IsDone = statistics[mode][slot].ContainsKey(entry.Key) && statistics[mode][slot][entry.Key];
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as the map entry overload, read from EchoProgress.
        /// </summary>
        private void LoadProgress(EchoEntry[] entries)
        {
            var statistics = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.EchoProgress);
            var mode = _settings.ActiveMode;
            var slot = _settings.ActiveSaveSlot;

            if (statistics != null && statistics.ContainsKey(mode))
            {
                if (statistics[mode]?.ContainsKey(slot) ?? false)
                {
                    foreach (var entry in entries)
                    {
                        entry.IsDone = statistics[mode][slot].ContainsKey(entry.Key) && statistics[mode][slot][entry.Key];
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup again, read from AutomatonProgress.
        /// </summary>
        private void LoadProgress(Automaton[] entries)
        {
            var statistics = JsonConvert.DeserializeObject<IDictionary<string, IDictionary<int, IDictionary<string, bool>>>>(_settings.AutomatonProgress);
            var mode = _settings.ActiveMode;
            var slot = _settings.ActiveSaveSlot;

            if (statistics != null && statistics.ContainsKey(mode))
            {
                if (statistics[mode]?.ContainsKey(slot) ?? false)
                {
                    foreach (var entry in entries)
                    {
                        entry.IsDone = statistics[mode][slot].ContainsKey(entry.Key) && statistics[mode][slot][entry.Key];
                    }
                }
            }
        }

        public void Dispose()
        {
            // The token is null before the view first appears and after it disappears.
            _subscriptionToken?.Dispose();
        }

        /// <summary>
        /// Grouped collection for the view: a title plus its statistic rows.
        /// </summary>
        public class StatisticGroup : ObservableCollection<StatisticEntry>
        {
            public StatisticGroup(string name)
            {
                Name = name;
            }

            public string Name { get; }

            /// <summary>
            /// Overall percentage from the summed counts, not an average of the row percentages.
            /// Totals 3 and 7 with 2 and 5 collected give 100 / 10 * 7 = 70. An empty group reports
            /// 100.
            /// </summary>
            public float Progress => this.Any() ? 100f / this.Sum(e => e.Total) * this.Sum(e => e.Collected) : 100f;
        }

        public class StatisticEntry
        {
            public StatisticEntry(string icon, string name, int total)
            {
                Icon = icon;
                Name = name;
                Total = total;
            }

            public string Icon { get; }

            public string Name { get; }

            public int Collected { get; set; }

            public int Total { get; set; }

            public string CollectedText => $"{Collected} / {Total}";

            /// <summary>
            /// Percentage collected, e.g. 2 of 3 gives about 66.7, which CollectedText shows as "2
            /// / 3".
            /// </summary>
            public float Progress => 100f / Total * Collected;
        }
    }
}
