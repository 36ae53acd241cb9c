/*
 * Generic repository for one model type in a SQLite database, with matching blocking and async
 * methods to read, count, insert, update and delete rows. Each call asks the injected SQLite
 * service for a connection to the database chosen at construction, so the repository holds no
 * connection of its own. GetAll and the filter methods load the whole table and then filter in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using SQLite;

namespace EoWCompanion.Core.Repositories
{
    public abstract class BaseDatabaseRepository<T> : IDatabaseRepository<T>
        where T : BaseModel, new()
    {
        private readonly ISQLiteService _sqliteService;
        private readonly Database _database;

        protected BaseDatabaseRepository(ISQLiteService sqliteService, Database database)
        {
            _sqliteService = sqliteService;
            _database = database;
            // The table for T is created at construction for every database except Map, where this
            // constructor creates no table.
            if(database != Database.Map)
                GetConnection().CreateTable<T>();
        }

        public virtual T GetByID(int id)
        {
            return GetConnection().Get<T>(id);
        }

        public virtual IEnumerable<T> GetAll()
        {
            // The table name is read from the TableAttribute on T, so T must carry one; without it
            // the attribute lookup yields null and reading Name throws.
            var tableName = typeof(T).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;

            return GetConnection()
                .Query<T>($@"SELECT * FROM {tableName}");
        }

        public virtual IEnumerable<T> GetFiltered(Func<T, bool> filter)
        {
            // Loads every row before applying filter, so cost grows with the size of the table,
            // not of the result.
            return GetAll().Where(filter);
        }

        public virtual T GetFilteredFirst(Func<T, bool> filter)
        {
            return GetAll().Where(filter).FirstOrDefault();
        }

        public virtual int GetEntryCount()
        {
            // Any exception, such as a missing table, is reported as a count of zero.
            try
            {
                return GetConnection().Table<T>().Count();
            }
            catch
            {
                return 0;
            }
        }

        public virtual int Insert(T item)
        {
            return GetConnection().Insert(item);
        }

        public virtual int Update(T item)
        {
            return GetConnection().Update(item);
        }

        public virtual int Delete(T item)
        {
            // Deletes by the model's ID, so only the key of item is used.
            return GetConnection().Delete<T>(item.ID);
        }

        public virtual int DeleteAll() {
            return GetConnection().DeleteAll<T>();
        }

        public virtual async Task<T> GetByIDAsync(int id)
        {
            return await GetAsyncConnection().GetAsync<T>(id).ConfigureAwait(false);
        }

        public virtual async Task<IEnumerable<T>> GetAllAsync()
        {
            var tableName = typeof(T).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;

            return await GetAsyncConnection()
                .QueryAsync<T>($@"SELECT * FROM {tableName}").ConfigureAwait(false);
        }

        public virtual async Task<IEnumerable<T>> GetFilteredAsync(Func<T, bool> filter)
        {
            // Like GetFiltered, this awaits the full table before filtering in memory.
            return (await GetAllAsync().ConfigureAwait(false)).Where(filter);
        }

        public virtual async Task<T> GetFilteredFirstAsync(Func<T, bool> filter)
        {
            return (await GetAllAsync().ConfigureAwait(false)).Where(filter).FirstOrDefault();
        }

        public virtual async Task<int> InsertAsync(T item)
        {
            return await GetAsyncConnection().InsertAsync(item).ConfigureAwait(false);
        }

        public virtual async Task<int> UpdateAsync(T item)
        {
            return await GetAsyncConnection().UpdateAsync(item).ConfigureAwait(false);
        }

        public virtual async Task<int> DeleteAsync(T item)
        {
            // Unlike Delete, this hands the whole item to the library, which deletes by its
            // primary key.
            return await GetAsyncConnection().DeleteAsync(item).ConfigureAwait(false);
        }

        /// <summary>
        /// Virtual so subclasses can supply another connection; the base asks the service for the
        /// configured database on every call.
        /// </summary>
        protected virtual SQLiteConnection GetConnection()
        {
            return _sqliteService.GetConnection(_database, null);
        }

        protected virtual SQLiteAsyncConnection GetAsyncConnection()
        {
            return _sqliteService.GetAsyncConnection(_database, null);
        }
    }
}
