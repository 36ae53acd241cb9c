/*
 * Repository for MapOutdated rows that adds nothing to BaseDataDatabaseRepository, so every read
 * and write is inherited unchanged.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class MapOutdatedDatabaseRepository : BaseDataDatabaseRepository<MapOutdated>, IMapOutdatedDatabaseRepository
  {
    public MapOutdatedDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }
  }
}
