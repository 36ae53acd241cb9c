/*
 * Repository contract for CollectableGroupsDisplay records, adding nothing to the generic
 * operations.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface ICollectableGroupsDisplayDatabaseRepository : IDatabaseRepository<CollectableGroupsDisplay> { }
}
