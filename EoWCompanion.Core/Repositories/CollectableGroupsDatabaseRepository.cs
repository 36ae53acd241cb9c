/*
 * Reads every CollectableGroups row from the data database once, sorts it, and serves the sorted
 * list from a static cache until ResetCache clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class CollectableGroupsDatabaseRepository : BaseDatabaseRepository<CollectableGroups>, ICollectableGroupsDatabaseRepository
    {
        /// <summary>
        /// The field is static, so all instances share one list; only a null value means the list
        /// is not loaded.
        /// </summary>
        private static List<CollectableGroups> _collectableGroupsCache;

        public CollectableGroupsDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService, Database.Data)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<CollectableGroups> GetAll()
        {
            if (_collectableGroupsCache == null)
            {
                // The sort keys apply in order: GroupKey "A" comes before "B", and within the same
                // GroupKey a TypeOrder of 1 comes before 2, with Type breaking any remaining ties.
                _collectableGroupsCache =
                    base.GetAll()
                        .OrderBy(c => c.GroupKey)
                        .ThenBy(c => c.TypeOrder)
                        .ThenBy(c => c.Type)
                        .ToList();
            }
            return _collectableGroupsCache;
        }

        /// <inheritdoc />
        public override async Task<IEnumerable<CollectableGroups>> GetAllAsync()
        {
            // An empty result is still cached, because only null triggers a reload.
            if (_collectableGroupsCache == null)
            {
                _collectableGroupsCache =
                    (await base.GetAllAsync().ConfigureAwait(false))
                        .OrderBy(c => c.GroupKey)
                        .ThenBy(c => c.TypeOrder)
                        .ThenBy(c => c.Type)
                        .ToList();
            }
            return _collectableGroupsCache;
        }

        /// <summary>
        /// Setting the field to null makes the next GetAll or GetAllAsync call query and sort
        /// again.
        /// </summary>
        public void ResetCache()
        {
            _collectableGroupsCache = null;
        }
    }
}
