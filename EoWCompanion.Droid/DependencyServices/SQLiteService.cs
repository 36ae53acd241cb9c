// The databases of the app in its files folder: the content database (copied from the app's assets on first use) and the downloaded map files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using EoWCompanion.Core.DependencyServices;

using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.SQLiteService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// Connections are cached by full file path: one synchronous and one asynchronous connection
    /// per file, shared by all callers until closed.
    /// </summary>
    public class SQLiteService : ISQLiteService
    {
        private const string DataFile = "eowcompanion_data.db";

        /// <summary>
        /// Guards both dictionaries. Close runs only while this lock is held.
        /// </summary>
        private readonly object _gate = new object();
        private readonly Dictionary<string, SQLiteConnection> _connections = new Dictionary<string, SQLiteConnection>();
        private readonly Dictionary<string, SQLiteAsyncConnection> _asyncConnections = new Dictionary<string, SQLiteAsyncConnection>();

        public SQLiteConnection GetConnection(Database database, String map = null)
        {
            // Prepare creates the folder and, for Data, the file before the connection opens it.
            var path = Prepare(database, map);
            lock (_gate)
            {
                if (!_connections.TryGetValue(path, out var connection))
                {
                    // FullMutex lets the single cached connection be used from several threads.
                    // Create gives an empty file for a map that has not been downloaded.
                    _connections[path] = connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
                }

                return connection;
            }
        }

        public SQLiteAsyncConnection GetAsyncConnection(Database database, String map = null)
        {
            var path = Prepare(database, map);
            lock (_gate)
            {
                if (!_asyncConnections.TryGetValue(path, out var connection))
                {
                    _asyncConnections[path] = connection = new SQLiteAsyncConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
                }

                return connection;
            }
        }

        public void CloseAllConnections()
        {
            lock (_gate)
            {
                // ToList copies the keys, because Close removes entries while the loop runs.
                foreach (var path in _connections.Keys.Concat(_asyncConnections.Keys).Distinct().ToList())
                {
                    Close(path);
                }
            }
        }

        public Boolean DatabaseExists(Database database, String map = null)
        {
            var path = GetDatabasePath(database, map);
            // MapDirectory is checked as a folder and the others as files.
            return database == Database.MapDirectory ? Directory.Exists(path) : File.Exists(path);
        }

        public void DeleteDatabase(Database database, String map = null)
        {
            var path = GetDatabasePath(database, map);
            lock (_gate)
            {
                // For MapDirectory this also closes every map file inside it. The separator keeps
                // "maps" from matching a path like "maps2".
                foreach (var key in _connections.Keys.Concat(_asyncConnections.Keys).Distinct().Where(k => k == path || k.StartsWith(path + Path.DirectorySeparatorChar)).ToList())
                {
                    Close(key);
                }
            }

            // Deleting after the connections are closed leaves no open handle on the files.
            if (database == Database.MapDirectory)
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            else if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        // Data: the content database; Map: the map file MAP in the map directory (none without a name); MapDirectory: where map downloads go.
        public String GetDatabasePath(Database database, String map = null)
        {
            var files = Android.App.Application.Context.FilesDir.AbsolutePath;
            switch (database)
            {
                case Database.Data:
                    return Path.Combine(files, DataFile);
                case Database.Map:
                    // Null for a map without a name; Prepare turns that into an
                    // ArgumentNullException.
                    return string.IsNullOrEmpty(map) ? null : Path.Combine(files, "maps", map);
                case Database.MapDirectory:
                    return Path.Combine(files, "maps");
                default:
                    throw new ArgumentOutOfRangeException(nameof(database), database, "The app has no such database.");
            }
        }

        private string Prepare(Database database, string map)
        {
            var path = GetDatabasePath(database, map) ?? throw new ArgumentNullException(nameof(map), "A map database needs the map's file name.");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The asset is copied only when the file is missing, so later changes to the copy are
            // kept.
            if (database == Database.Data && !File.Exists(path))
            {
                using (var asset = Android.App.Application.Context.Assets.Open(DataFile))
                using (var file = File.Create(path))
                {
                    asset.CopyTo(file);
                }
            }

            return path;
        }

        private void Close(string path)
        {
            if (_connections.TryGetValue(path, out var connection))
            {
                connection.Close();
                _connections.Remove(path);
            }

            if (_asyncConnections.TryGetValue(path, out var asyncConnection))
            {
                // Wait blocks under the lock until the close finishes, so no new connection to the
                // path opens meanwhile.
                asyncConnection.CloseAsync().Wait();
                _asyncConnections.Remove(path);
            }
        }
    }
}
