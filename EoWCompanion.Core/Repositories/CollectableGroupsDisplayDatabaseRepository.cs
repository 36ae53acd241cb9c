/*
 * Caches all CollectableGroupsDisplay rows from the data database in a static list, in the order
 * the base repository returns them. Every later call gets that same list back until ResetCache
 * sets it to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class CollectableGroupsDisplayDatabaseRepository : BaseDatabaseRepository<CollectableGroupsDisplay>, ICollectableGroupsDisplayDatabaseRepository
    {
        /// <summary>
        /// Shared by all instances; the sync and async reads both fill and return this same list.
        /// </summary>
        private static List<CollectableGroupsDisplay> _collectableGroupsDisplaysCache;

        public CollectableGroupsDisplayDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService, Database.Data)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<CollectableGroupsDisplay> GetAll()
        {
            if (_collectableGroupsDisplaysCache == null)
            {
                _collectableGroupsDisplaysCache =
                    base.GetAll()
                        .ToList();
            }
            return _collectableGroupsDisplaysCache;
        }

        /// <inheritdoc />
        public override async Task<IEnumerable<CollectableGroupsDisplay>> GetAllAsync()
        {
            // Only null triggers a load, so an empty result stays cached.
            if (_collectableGroupsDisplaysCache == null)
            {
                _collectableGroupsDisplaysCache =
                    (await base.GetAllAsync().ConfigureAwait(false))
                        .ToList();
            }
            return _collectableGroupsDisplaysCache;
        }

        /// <summary>
        /// The next read after this call queries the database again.
        /// </summary>
        public void ResetCache()
        {
            _collectableGroupsDisplaysCache = null;
        }
    }
}
