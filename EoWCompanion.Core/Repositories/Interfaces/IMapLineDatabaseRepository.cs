/*
 * Repository contract for MapLine records, with a current-map setter and a cache reset.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IMapLineDatabaseRepository : IDatabaseRepository<MapLine>
    {
        void SetCurrentMap(string map);
        void ResetCache();
    }
}
