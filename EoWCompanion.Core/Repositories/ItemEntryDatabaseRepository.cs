/*
 * Caches every ItemEntry row in a static list on the first sync or async read and returns that
 * list until ResetCache sets it back to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class ItemEntryDatabaseRepository : BaseDataDatabaseRepository<ItemEntry>, IItemEntryDatabaseRepository
    {
        private static IList<ItemEntry> _itemEntriesCache;

        public ItemEntryDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<ItemEntry> GetAll()
        {
            // Null is the only marker for an unloaded list, so an empty table is cached too.
            if (_itemEntriesCache != null)
                return _itemEntriesCache;
            var result = base.GetAll().ToList();
            _itemEntriesCache = result;
            return result;
        }

        public override async Task<IEnumerable<ItemEntry>> GetAllAsync()
        {
            if (_itemEntriesCache != null)
                return _itemEntriesCache;
            // Materializing keeps the cache as a fixed list, independent of the base query.
            var data = (await base.GetAllAsync().ConfigureAwait(false)).ToList();
            _itemEntriesCache = data;
            return data;
        }

        /// <summary>
        /// The next read reloads from the database.
        /// </summary>
        public void ResetCache()
        {
            _itemEntriesCache = null;
        }
    }
}
