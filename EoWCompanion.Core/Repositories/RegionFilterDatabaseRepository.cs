/*
 * Serves RegionFilter rows from a static list that is filled from the database on the first GetAll
 * or GetAllAsync and reused until ResetCache clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class RegionFilterDatabaseRepository : BaseDataDatabaseRepository<RegionFilter>, IRegionFilterDatabaseRepository
  {
    public RegionFilterDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }

    private static List<RegionFilter> _regionFiltersCache;

    public override IEnumerable<RegionFilter> GetAll()
    {
      if (_regionFiltersCache == null)
      {
        _regionFiltersCache = base.GetAll().ToList();
      }

      // Returns the cached List itself, so every caller shares one instance and sees any change
      // another caller makes to it.
      return _regionFiltersCache;
    }

    public override async Task<IEnumerable<RegionFilter>> GetAllAsync()
    {
      if (_regionFiltersCache == null)
      {
        _regionFiltersCache = (await base.GetAllAsync().ConfigureAwait(false)).ToList();
      }

      return _regionFiltersCache;
    }

    /// <summary>
    /// Clears the shared cache for all instances; the next read reloads it.
    /// </summary>
    public void ResetCache()
    {
      _regionFiltersCache = null;
    }
  }
}
