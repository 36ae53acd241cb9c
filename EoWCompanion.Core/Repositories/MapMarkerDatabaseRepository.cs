/*
 * Repository for MapMarker rows that passes the Data database selector to its base class and
 * overrides both read-all methods so markers come back sorted by DrawingOrder in ascending order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class MapMarkerDatabaseRepository : BaseDatabaseRepository<MapMarker>, IMapMarkerDatabaseRepository
  {
    public MapMarkerDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService, DependencyServices.Database.Data) { }

    /// <summary>
    /// Materializes the sorted result with ToList so the ordering runs once here rather than on
    /// each enumeration by the caller.
    /// </summary>
    public override IEnumerable<MapMarker> GetAll() => base.GetAll().OrderBy(m => m.DrawingOrder).ToList();

    public override async Task<IEnumerable<MapMarker>> GetAllAsync()
      => (await base.GetAllAsync()).OrderBy(m => m.DrawingOrder).ToList();
  }
}
