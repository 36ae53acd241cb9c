/*
 * Repository for EnemyStrategy rows that adds nothing to the base data repository's behavior.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class EnemyStrategyDatabaseRepository : BaseDataDatabaseRepository<EnemyStrategy>, IEnemyStrategyDatabaseRepository
    {
        public EnemyStrategyDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }
    }
}
