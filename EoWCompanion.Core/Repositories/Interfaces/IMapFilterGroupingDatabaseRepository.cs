/*
 * Repository contract for MapFilterGrouping records, with a GetAll overload that takes a map
 * string.
 */
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;

namespace EoWCompanion.Core.Repositories
{
    public interface IMapFilterGroupingDatabaseRepository : IDatabaseRepository<MapFilterGrouping>
    {
        IEnumerable<MapFilterGrouping> GetAll(string map);
    }
}
