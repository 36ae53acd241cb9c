/*
 * Keeps all EchoEntry rows in a static list that is loaded on the first GetAll or GetAllAsync call
 * and returned unchanged afterwards, until ResetCache clears it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public class EchoEntryDatabaseRepository : BaseDataDatabaseRepository<EchoEntry>, IEchoEntryDatabaseRepository
    {
        private static IList<EchoEntry> _echoEntriesCache;

        public EchoEntryDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<EchoEntry> GetAll()
        {
            // Only null means the list is not loaded, so an empty table is cached as an empty
            // list.
            if (_echoEntriesCache != null)
                return _echoEntriesCache;
            // ToList materializes the rows, so the cache holds a fixed list rather than a deferred
            // query.
            var result = base.GetAll().ToList();
            _echoEntriesCache = result;
            return result;
        }

        public override async Task<IEnumerable<EchoEntry>> GetAllAsync()
        {
            if (_echoEntriesCache != null)
                return _echoEntriesCache;
            var data = (await base.GetAllAsync().ConfigureAwait(false)).ToList();
            _echoEntriesCache = data;
            return data;
        }

        /// <summary>
        /// Forces the next read to query the database again.
        /// </summary>
        public void ResetCache()
        {
            _echoEntriesCache = null;
        }
    }
}
