/*
 * Loads all rows of a searchable data model once, lets the concrete subclass prepare them through
 * SetupData or SetupDataAsync, and keeps the prepared list in a static cache. Later reads and key
 * lookups reuse that list until ResetCache drops it, after which the next read reloads and runs
 * setup again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public abstract class BaseKeySearchableDataDatabaseRepository<TPrimary> : BaseDataDatabaseRepository<TPrimary>, IBaseKeySearchableDataDatabaseRepository<TPrimary> where TPrimary : SearchableDefaultBaseModel, new()
    {
        /// <summary>
        /// Because this is a static field in a generic class, there is one cache per TPrimary,
        /// shared by every repository instance for that type.
        /// </summary>
        private static IList<TPrimary> _cache;

        protected BaseKeySearchableDataDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<TPrimary> GetAll()
        {
            // An empty list counts as not cached, so a table with no rows is re-read on every
            // call.
            if (_cache != null && _cache.Any())
                return _cache;
            var data = base.GetAll().ToList();
            // Setup runs before the list is stored, so the cache never hands out unprepared rows.
            SetupData(data);
            _cache = data;
            return data;
        }

        /// <inheritdoc />
        public override async Task<IEnumerable<TPrimary>> GetAllAsync()
        {
            if (_cache != null && _cache.Any())
                return _cache;
            var result = await base.GetAllAsync().ConfigureAwait(false);
            var data = result.ToList();
            await SetupDataAsync(data).ConfigureAwait(false);
            _cache = data;
            return data;
        }

        protected abstract void SetupData(List<TPrimary> data);
        protected abstract Task SetupDataAsync(List<TPrimary> data);

        /// <inheritdoc />
        public TPrimary GetByKey(string key) => GetAll().FirstOrDefault(a => a.Key == key);

        /// <inheritdoc />
        public async Task<TPrimary> GetByKeyAsync(string key)
        {
            var all = await GetAllAsync().ConfigureAwait(false);
            // A linear scan over the cached list returns null when no Key matches, and the first
            // entry when several share a key.
            return all.FirstOrDefault(q => q.Key == key);
        }

        public void ResetCache()
        {
            _cache = null;
        }
    }
}
