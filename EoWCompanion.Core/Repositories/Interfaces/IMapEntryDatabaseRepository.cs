/*
 * Repository contract for MapEntry records that adds storing, removing and listing user entries, a
 * notice that user markers changed, and a cache reset.
 */
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;

namespace EoWCompanion.Core.Repositories
{
    public interface IMapEntryDatabaseRepository : IDatabaseRepository<MapEntry>
    {
        void StoreUserEntry(MapEntry entry);
        void RemoveUserEntry(MapEntry entry);
        IEnumerable<MapEntry> GetUserEntries();
        void UserMarkersChanged();
        void ResetCache();
    }
}
