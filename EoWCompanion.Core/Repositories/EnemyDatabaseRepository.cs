/*
 * Returns only Enemy rows whose Mode contains the app's active mode. The filter is applied on top
 * of the base repository's results, without caching.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;

namespace EoWCompanion.Core.Repositories
{
    public class EnemyDatabaseRepository : BaseDataDatabaseRepository<Enemy>, IEnemyDatabaseRepository
    {
        private readonly IAppSettings _settings;

        public EnemyDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }

        /// <inheritdoc />
        public override IEnumerable<Enemy> GetAll()
        {
            // Where is deferred, so ActiveMode is read when the result is enumerated, not when
            // GetAll returns.
            return base.GetAll().Where(e => e.Mode.Contains(_settings.ActiveMode));
        }

        public override async Task<IEnumerable<Enemy>> GetAllAsync()
        {
            var all = await base.GetAllAsync().ConfigureAwait(false);
            return all.Where(e => e.Mode.Contains(_settings.ActiveMode));
        }
    }
}
