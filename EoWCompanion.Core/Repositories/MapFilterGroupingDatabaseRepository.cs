/*
 * Builds the map filter groupings from five static lookup tables: group orders, groups, specials,
 * special values and region filters. The tables are fetched together on first use, or whenever any
 * of them is null, and are shared by all instances until ResetCache; the map argument only affects
 * which region values are picked from the cached rows. Each grouping is built from one group
 * order, with one entry per group row whose GroupKey matches, and entries that match a special
 * carry a list of possible values. The type is read-only, so lookup by ID, counting and all write
 * operations throw NotSupportedException.
 */
using EoWCompanion.Core.DependencyServices;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class MapFilterGroupingDatabaseRepository : BaseDataDatabaseRepository<MapFilterGrouping>, IMapFilterGroupingDatabaseRepository
    {
        /// <summary>
        /// Static caches, shared by every instance; they are filled and cleared as a set.
        /// </summary>
        private static List<MapFilterGroup> _groupsCache;
        private static List<MapFilterGroupsOrder> _groupOrdersCache;
        private static List<MapFilterSpecial> _specialsCache;
        private static List<MapFilterSpecialValues> _specialValuesCache;
        private static List<RegionFilter> _regionFiltersCache;

        public MapFilterGroupingDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }

        /// <summary>
        /// Groupings exist only as views built from the cached tables, so lookup by ID is not
        /// supported.
        /// </summary>
        public override MapFilterGrouping GetByID(int id)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<MapFilterGrouping> GetAll()
        {
            // A null map means no map filter, so region values from every map are offered.
            return GetAll(null);
        }

        public IEnumerable<MapFilterGrouping> GetAll(string map)
        {
            // Any null table triggers a reload of all five, so the five lists always come from the
            // same fetch.
            if (_groupsCache == null || _groupOrdersCache == null || _specialsCache == null || _specialValuesCache == null || _regionFiltersCache == null)
            {
                var types = this.GetMultipleTypes<MapFilterGroup, MapFilterGroupsOrder, MapFilterSpecial, MapFilterSpecialValues, RegionFilter>();
                _groupsCache = types.Item1.ToList();
                _groupOrdersCache = types.Item2.ToList();
                _specialsCache = types.Item3.ToList();
                _specialValuesCache = types.Item4.ToList();
                _regionFiltersCache = types.Item5.ToList();
            }

            // Null, not an empty list, is returned when either group orders or groups are empty,
            // so callers must check for null.
            if (_groupOrdersCache.Any() && _groupsCache.Any())
            {
                var list = new List<MapFilterGrouping>();
                // One grouping per group order row, in GroupOrder order; two rows with the same
                // GroupKey yield two groupings with the same entries, and an order with no
                // matching groups yields a grouping with no entries. Groups whose GroupKey has no
                // order row are left out.
                foreach (var groupOrder in _groupOrdersCache.OrderBy(g => g.GroupOrder))
                {
                    var groups = _groupsCache.Where(g => g.GroupKey == groupOrder.GroupKey);
                    var entriesList = new List<MapFilterEntry>();
                    foreach (var group in groups.OrderBy(g => g.TypeOrder))
                    {
                        // A group is special when a special row has a Key equal to the group's
                        // Type, and the first match wins. Its possible values are then looked up
                        // by the special's own Type, not by its Key.
                        var special = _specialsCache.FirstOrDefault(s => s.Key == group.Type);
                        if (special != null)
                        {
                            if (group.Type == "region_filter")
                            {
                                // Example: with map North and region rows (North, b), (North, a),
                                // (South, c), values become a, b, and after the insert they are
                                // the special's default followed by a, b; with a null or empty
                                // map, c is also included. The default is placed first so that the
                                // current value heads the list.
                                var values = _regionFiltersCache.Where(f => f.Map == map || string.IsNullOrEmpty(map)).Select(f => f.Key).OrderBy(f => f).ToList();
                                values.Insert(0, special.DefaultValue);

                                entriesList.Add(new MapFilterEntry
                                {
                                    Key = group.Type,
                                    CurrentValue = special.DefaultValue,
                                    IsSpecial = true,
                                    PossibleValues = values.ToArray(),
                                    IsMapFiltered = true,
                                    EntryOrder = group.TypeOrder
                                });
                            }
                            else
                            {
                                entriesList.Add(new MapFilterEntry
                                {
                                    Key = group.Type,
                                    CurrentValue = special.DefaultValue,
                                    IsSpecial = true,
                                    PossibleValues = _specialValuesCache.Where(v => v.Type == special.Type).Select(v => v.Value).ToArray(),
                                    EntryOrder = group.TypeOrder
                                });
                            }
                        }
                        else
                        {
                            // A plain entry takes its default from the group row and gets no
                            // possible values.
                            entriesList.Add(new MapFilterEntry { Key = group.Type, CurrentValue = group.DefaultValue, IsSpecial = false, EntryOrder = group.TypeOrder });
                        }
                    }

                    list.Add(new MapFilterGrouping
                    {
                        Title = groupOrder.GroupKey,
                        ShowTitle = groupOrder.ShowTitle,
                        Entries = entriesList.ToArray()
                    });
                }

                return list;
            }

            return null;
        }

        public override MapFilterGrouping GetFilteredFirst(Func<MapFilterGrouping, bool> filter)
        {
            throw new NotSupportedException();
        }

        public override int GetEntryCount()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes are rejected; the underlying tables cannot be changed through this repository.
        /// </summary>
        public override int Insert(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        public override int Update(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        public override int Delete(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        public override int DeleteAll()
        {
            throw new NotSupportedException();
        }

        public override Task<MapFilterGrouping> GetByIDAsync(int id)
        {
            throw new NotSupportedException();
        }

        public override Task<IEnumerable<MapFilterGrouping>> GetAllAsync()
        {
            return GetAllAsync(null);
        }

        /// <summary>
        /// Mirrors GetAll(string) with an asynchronous fetch; both build the same groupings from
        /// the same caches, so a change to one must also be made to the other.
        /// </summary>
        public async Task<IEnumerable<MapFilterGrouping>> GetAllAsync(string map)
        {
            if (_groupsCache == null || _groupOrdersCache == null || _specialsCache == null || _specialValuesCache == null || _regionFiltersCache == null)
            {
                // The async path fills the same static caches, so a grouping built by either path
                // reuses data fetched by the other.
                var types = await this.GetMultipleTypesAsync<MapFilterGroup, MapFilterGroupsOrder, MapFilterSpecial, MapFilterSpecialValues, RegionFilter>().ConfigureAwait(false);
                _groupsCache = types.Item1.ToList();
                _groupOrdersCache = types.Item2.ToList();
                _specialsCache = types.Item3.ToList();
                _specialValuesCache = types.Item4.ToList();
                _regionFiltersCache = types.Item5.ToList();
            }

            if (_groupOrdersCache.Any() && _groupsCache.Any())
            {
                var list = new List<MapFilterGrouping>();
                foreach (var groupOrder in _groupOrdersCache.OrderBy(g => g.GroupOrder))
                {
                    var groups = _groupsCache.Where(g => g.GroupKey == groupOrder.GroupKey);
                    var entriesList = new List<MapFilterEntry>();
                    foreach (var group in groups.OrderBy(g => g.TypeOrder))
                    {
                        var special = _specialsCache.FirstOrDefault(s => s.Key == group.Type);
                        if (special != null)
                        {
                            if (group.Type == "region_filter")
                            {
                                var values = _regionFiltersCache.Where(f => f.Map == map || string.IsNullOrEmpty(map)).Select(f => f.Key).OrderBy(f => f).ToList();
                                values.Insert(0, special.DefaultValue);

                                entriesList.Add(new MapFilterEntry
                                {
                                    Key = group.Type,
                                    CurrentValue = special.DefaultValue,
                                    IsSpecial = true,
                                    PossibleValues = values.ToArray(),
                                    IsMapFiltered = true,
                                    EntryOrder = group.TypeOrder
                                });
                            }
                            else
                            {
                                entriesList.Add(new MapFilterEntry
                                {
                                    Key = group.Type,
                                    CurrentValue = special.DefaultValue,
                                    IsSpecial = true,
                                    PossibleValues = _specialValuesCache.Where(v => v.Type == special.Type).Select(v => v.Value).ToArray(),
                                    EntryOrder = group.TypeOrder
                                });
                            }
                        }
                        else
                        {
                            entriesList.Add(new MapFilterEntry { Key = group.Type, CurrentValue = group.DefaultValue, IsSpecial = false, EntryOrder = group.TypeOrder });
                        }
                    }

                    list.Add(new MapFilterGrouping
                    {
                        Title = groupOrder.GroupKey,
                        ShowTitle = groupOrder.ShowTitle,
                        Entries = entriesList.ToArray()
                    });
                }

                return list;
            }

            // Same null result as the synchronous path when group orders or groups are empty.
            return null;
        }

        public override Task<MapFilterGrouping> GetFilteredFirstAsync(Func<MapFilterGrouping, bool> filter)
        {
            throw new NotSupportedException();
        }

        public override Task<int> InsertAsync(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        public override Task<int> UpdateAsync(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        public override Task<int> DeleteAsync(MapFilterGrouping item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clears all five tables so the next GetAll or GetAllAsync fetches them again; other
        /// instances see the reset too, because the caches are static.
        /// </summary>
        public void ResetCache()
        {
            _groupsCache = null;
            _groupOrdersCache = null;
            _specialsCache = null;
            _specialValuesCache = null;
            _regionFiltersCache = null;
        }
    }
}
