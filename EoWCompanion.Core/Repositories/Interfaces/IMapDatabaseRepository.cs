/*
 * Repository contract for Map records that exposes the keys naming the overworld, underworld and
 * dungeon map types, plus the download tags.
 */
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;

namespace EoWCompanion.Core.Repositories
{
    public interface IMapDatabaseRepository : IDatabaseRepository<Map>
    {
        string OverworldTypeKey { get; }
        string UnderworldTypeKey { get; }
        string DungeonTypeKey { get; }
        IEnumerable<string> GetAllDownloadTags();
    }
}
