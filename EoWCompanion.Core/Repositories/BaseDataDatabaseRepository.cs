/*
 * Gives repositories on the Data database ways to load every row of model types other than their
 * own T. Each type's table name is read from its Table attribute and put into a SELECT * query.
 * The multi-type helpers run these queries one type after another and return the results as a
 * tuple in the order of the type arguments. Sync and async variants mirror each other, using the
 * base class's sync and async connections.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using SQLite;

namespace EoWCompanion.Core.Repositories
{
    public abstract class BaseDataDatabaseRepository<T> : BaseDatabaseRepository<T>
        where T : BaseModel, new()
    {
        /// <summary>
        /// Fixes the database to Database.Data for every subclass.
        /// </summary>
        protected BaseDataDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService, Database.Data)
        {
        }

        /// <summary>
        /// Returns all rows of TA through the sync connection; TA needs a Table attribute.
        /// </summary>
        protected IEnumerable<TA> GetAlternativeType<TA>()
            where TA : BaseModel, new()
        {
            return GetConnection()
                .Query<TA>($@"SELECT * FROM {GetTableName<TA>()}");
        }

        protected async Task<IEnumerable<TA>> GetAlternativeTypeAsync<TA>()
            where TA : BaseModel, new()
        {
            // With ConfigureAwait(false) the rest of the method can resume on any thread, so
            // callers must not assume the UI thread after awaiting.
            return await GetAsyncConnection()
                .QueryAsync<TA>($@"SELECT * FROM {GetTableName<TA>()}").ConfigureAwait(false);
        }

        protected (IEnumerable<T1>, IEnumerable<T2>, IEnumerable<T3>) GetMultipleTypes<T1, T2, T3>()
            where T1 : BaseModel, new()
            where T2 : BaseModel, new()
            where T3 : BaseModel, new()
        {
            // The sync queries run in the order T1, T2, T3, and an exception in one skips the
            // rest.
            return (GetAlternativeType<T1>(), GetAlternativeType<T2>(), GetAlternativeType<T3>());
        }

        protected async Task<(IEnumerable<T1>, IEnumerable<T2>, IEnumerable<T3>)> GetMultipleTypesAsync<T1, T2, T3>()
            where T1 : BaseModel, new()
            where T2 : BaseModel, new()
            where T3 : BaseModel, new()
        {
            // Each query is awaited before the next starts, so the three run in sequence rather
            // than in parallel, and a failure stops the rest.
            return (await GetAlternativeTypeAsync<T1>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T2>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T3>().ConfigureAwait(false));
        }

        protected (IEnumerable<T1>, IEnumerable<T2>, IEnumerable<T3>, IEnumerable<T4>, IEnumerable<T5>) GetMultipleTypes<T1, T2, T3, T4, T5>()
            where T1 : BaseModel, new()
            where T2 : BaseModel, new()
            where T3 : BaseModel, new()
            where T4 : BaseModel, new()
            where T5 : BaseModel, new()
        {
            return (GetAlternativeType<T1>(), GetAlternativeType<T2>(), GetAlternativeType<T3>(), GetAlternativeType<T4>(), GetAlternativeType<T5>());
        }

        protected async Task<(IEnumerable<T1>, IEnumerable<T2>, IEnumerable<T3>, IEnumerable<T4>, IEnumerable<T5>)> GetMultipleTypesAsync<T1, T2, T3, T4, T5>()
            where T1 : BaseModel, new()
            where T2 : BaseModel, new()
            where T3 : BaseModel, new()
            where T4 : BaseModel, new()
            where T5 : BaseModel, new()
        {
            // Same sequential pattern for five types; e.g. a failure in T3 means T4 and T5 are
            // never queried.
            return (await GetAlternativeTypeAsync<T1>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T2>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T3>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T4>().ConfigureAwait(false),
                await GetAlternativeTypeAsync<T5>().ConfigureAwait(false));
        }

        private static string GetTableName<TA>()
        {
            // For a type without TableAttribute, GetCustomAttribute returns null and reading Name
            // throws NullReferenceException.
            return typeof(TA).GetTypeInfo().GetCustomAttribute<TableAttribute>().Name;
        }
    }
}
