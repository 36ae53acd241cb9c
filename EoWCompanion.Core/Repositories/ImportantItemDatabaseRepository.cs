/*
 * Repository for ImportantItem rows that relies entirely on the base data repository.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class ImportantItemDatabaseRepository : BaseDataDatabaseRepository<ImportantItem>, IImportantItemDatabaseRepository
    {
        public ImportantItemDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }
    }
}
