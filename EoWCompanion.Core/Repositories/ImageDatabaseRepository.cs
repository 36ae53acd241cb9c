/*
 * Looks up the first ImageEntry matching a predicate in the data database, with a synchronous and
 * an asynchronous variant.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class ImageDatabaseRepository : BaseDatabaseRepository<ImageEntry>, IImageDatabaseRepository
    {
        public ImageDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService, Database.Data)
        {
        }

        /// <summary>
        /// The predicate is an expression tree rather than a delegate and is handed to the table
        /// query; the method returns null when nothing matches.
        /// </summary>
        public virtual ImageEntry GetFirstMatchingEntry(Expression<Func<ImageEntry, bool>> predExpr)
        {
            var table = GetConnection().Table<ImageEntry>();
            return table?.FirstOrDefault(predExpr);
        }

        public virtual async Task<ImageEntry> GetFirstMatchingEntryAsync(Expression<Func<ImageEntry, bool>> predExpr)
        {
            var table = GetAsyncConnection().Table<ImageEntry>();
            // A null table yields null without awaiting anything.
            return table == null ? null : await table.FirstOrDefaultAsync(predExpr).ConfigureAwait(false);
        }
    }
}
