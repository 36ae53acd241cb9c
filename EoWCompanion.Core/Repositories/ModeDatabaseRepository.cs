/*
 * Read-only access to Mode rows through a lazily filled static list shared by every instance. The
 * sync and async lookups fill the same cache on first use and never reload it until ResetCache
 * sets it back to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class ModeDatabaseRepository : BaseDataDatabaseRepository<Mode>, IModeDatabaseRepository
  {
    public ModeDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }

    /// <summary>
    /// Static, so a load by one repository instance serves all others.
    /// </summary>
    private static List<Mode> _modesCache;

    public Mode GetDefault()
    {
      if (_modesCache == null)
      {
        _modesCache = GetAll().ToList();
      }

      // First throws InvalidOperationException if the table is empty; the default mode is simply
      // the first row in the order the base GetAll returned.
      return _modesCache.First();
    }

    public Mode GetByKey(string key)
    {
      if (_modesCache == null)
      {
        _modesCache = GetAll().ToList();
      }

      // Returns null when no Mode has the given key.
      return _modesCache.FirstOrDefault(m => m.Key == key);
    }

    public async Task<Mode> GetDefaultAsync()
    {
      if (_modesCache == null)
      {
        _modesCache = (await GetAllAsync().ConfigureAwait(false)).ToList();
      }

      return _modesCache.First();
    }

    public async Task<Mode> GetByKeyAsync(string key)
    {
      if (_modesCache == null)
      {
        _modesCache = (await GetAllAsync().ConfigureAwait(false)).ToList();
      }

      return _modesCache.FirstOrDefault(m => m.Key == key);
    }

    /// <summary>
    /// Call after the Mode table changes; the next lookup then rereads the database.
    /// </summary>
    public void ResetCache()
    {
      _modesCache = null;
    }
  }
}
