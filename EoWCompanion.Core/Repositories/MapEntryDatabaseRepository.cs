/*
 * Serves map entries from one static list that combines database rows with user markers
 * deserialized from the settings JSON, and filters that list by the active mode on each read. The
 * list is built on the first unfiltered read, sync or async, and is then reused by all instances
 * until ResetCache clears it. Storing or removing a user marker rewrites only the settings JSON,
 * so UserMarkersChanged must follow to bring a loaded cache in step.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class MapEntryDatabaseRepository : BaseDataDatabaseRepository<MapEntry>, IMapEntryDatabaseRepository
    {
        /// <summary>
        /// Static, so every instance shares it; it holds entries of all modes, which lets a mode
        /// change take effect without a reset.
        /// </summary>
        private static List<MapEntry> _mapEntriesCache;

        private readonly IAppSettings _settings;

        public MapEntryDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }

        public override IEnumerable<MapEntry> GetAll()
        {
            return GetAllUnfiltered().Where(e => e.Mode.Contains(_settings.ActiveMode));
        }

        public IEnumerable<MapEntry> GetAllUnfiltered()
        {
            if (_mapEntriesCache != null) return _mapEntriesCache;

            var list = base.GetAll().ToList();
            list.AddRange(GetUserEntries());

            // Clears the dirty flag on every loaded entry, database and user alike, so freshly
            // loaded entries start clean.
            foreach (var mapEntry in list)
            {
                mapEntry.ClearIsDirty();
            }

            return _mapEntriesCache = list;
        }

        public override async Task<IEnumerable<MapEntry>> GetAllAsync()
        {
            return (await GetAllUnfilteredAsync().ConfigureAwait(false)).Where(e => e.Mode.Contains(_settings.ActiveMode));
        }

        public async Task<IEnumerable<MapEntry>> GetAllUnfilteredAsync()
        {
            if (_mapEntriesCache != null) return _mapEntriesCache;

            var list = (await base.GetAllAsync().ConfigureAwait(false)).ToList();
            list.AddRange(GetUserEntries());

            foreach (var mapEntry in list)
            {
                mapEntry.ClearIsDirty();
            }

            return _mapEntriesCache = list;
        }

        public void StoreUserEntry(MapEntry entry)
        {
            var list = GetUserEntries().ToList();
            // Replaces by Key: with stored keys A and B, storing a new B leaves A and the new B,
            // with the new B last.
            list.RemoveAll(e => e.Key == entry.Key);
            list.Add(entry);
            _settings.SetProgress("UserMarkers", JsonConvert.SerializeObject(list.ToArray()));
        }

        public void RemoveUserEntry(MapEntry entry)
        {
            var list = GetUserEntries().ToList();
            list.RemoveAll(e => e.Key == entry.Key);
            _settings.SetProgress("UserMarkers", JsonConvert.SerializeObject(list.ToArray()));
        }

        public IEnumerable<MapEntry> GetUserEntries()
        {
            var result = JsonConvert.DeserializeObject<MapEntry[]>(_settings.UserMarkers);
            foreach (var mapEntry in result)
            {
                mapEntry.ClearIsDirty();
            }
            return result;
        }

        /// <summary>
        /// Should be called whenever <see cref="IAppSettings.UserMarkers"/> have been changed.
        /// </summary>
        public void UserMarkersChanged()
        {
            if (_mapEntriesCache != null)
            {
                // Swaps only the user-generated part and keeps the database entries and their
                // state; a null cache is left alone, since the next read loads the markers anyway.
                _mapEntriesCache.RemoveAll(e => e.IsUserGenerated);
                _mapEntriesCache.AddRange(GetUserEntries());
            }
        }

        public void ResetCache()
        {
            _mapEntriesCache = null;
        }
    }
}
