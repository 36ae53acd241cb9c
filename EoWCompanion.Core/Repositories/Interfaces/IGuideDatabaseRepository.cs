/*
 * Repository contract for Guide records, with a Count beside GetEntryCount.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IGuideDatabaseRepository : IDatabaseRepository<Guide>
    {
        int Count();
    }
}
