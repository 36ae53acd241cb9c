/*
 * Repository for amiibo data rows; all querying and writing comes from the base data repository.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class AmiiboDatabaseRepository : BaseDataDatabaseRepository<Amiibo>, IAmiiboDatabaseRepository
    {
        public AmiiboDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }
    }
}
