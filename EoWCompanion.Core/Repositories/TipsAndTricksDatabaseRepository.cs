/*
 * Exposes TipsAndTricks rows through the base repository; the constructor only forwards the SQLite
 * service to the base.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class TipsAndTricksDatabaseRepository : BaseDataDatabaseRepository<TipsAndTricks>, ITipsAndTricksDatabaseRepository
    {
        #region Construction
        public TipsAndTricksDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }
        #endregion
    }
}
