/*
 * SQLite contract: per-database calls take a Database value and an optional map name to open sync
 * or async connections, check existence, delete or locate the file.
 */
using System;

using SQLite;

namespace EoWCompanion.Core.DependencyServices
{
    public enum Database
    {
        Data,
        Map,
        MapDirectory,
    }

    public interface ISQLiteService
    {
        SQLiteConnection GetConnection(Database database, String map = null);
        SQLiteAsyncConnection GetAsyncConnection(Database database, String map = null);

        void CloseAllConnections();

        Boolean DatabaseExists(Database database, String map = null);
        void DeleteDatabase(Database database, String map = null);

        String GetDatabasePath(Database database, String map = null);
    }
}
