/*
 * Repository contract for Mode records, adding a default lookup and a by-key lookup.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IModeDatabaseRepository : IDatabaseRepository<Mode>
    {
        Mode GetDefault();
        Mode GetByKey(string key);
    }
}
