/*
 * Returns all map labels, caching the full list in a static field shared by all instances after
 * the first sync or async read.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class MapLabelDatabaseRepository : BaseDatabaseRepository<MapLabel>, IMapLabelDatabaseRepository
    {
        private static List<MapLabel> _mapLabelsCache;

        public MapLabelDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService, Database.Data)
        {
        }

        public override IEnumerable<MapLabel> GetAll()
        {
            if (_mapLabelsCache != null) return _mapLabelsCache;

            return _mapLabelsCache = base.GetAll().ToList();
        }

        public override async Task<IEnumerable<MapLabel>> GetAllAsync()
        {
            if (_mapLabelsCache != null) return _mapLabelsCache;

            return _mapLabelsCache = (await base.GetAllAsync()).ToList();
        }

        public void ResetCache()
        {
            // The next GetAll or GetAllAsync then loads the labels again through the base
            // repository.
            _mapLabelsCache = null;
        }
    }
}
