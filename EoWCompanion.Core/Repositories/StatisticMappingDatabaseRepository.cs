/*
 * Exposes StatisticMapping rows through the base repository; the constructor only passes the
 * SQLite service to the base.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class StatisticMappingDatabaseRepository : BaseDataDatabaseRepository<StatisticMapping>, IStatisticMappingDatabaseRepository
    {
        #region Construction
        public StatisticMappingDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }
        #endregion
    }
}
