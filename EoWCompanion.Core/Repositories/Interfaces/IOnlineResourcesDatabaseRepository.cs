/*
 * Repository contract for OnlineResource records, adding nothing to the generic operations.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IOnlineResourcesDatabaseRepository : IDatabaseRepository<OnlineResource> { }
}
