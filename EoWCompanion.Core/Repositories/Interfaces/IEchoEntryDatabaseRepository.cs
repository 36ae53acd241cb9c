/*
 * Repository contract for EchoEntry records, adding a cache reset to the generic operations.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IEchoEntryDatabaseRepository : IDatabaseRepository<EchoEntry>
    {
        void ResetCache();
    }
}
