/*
 * Reads speedrun categories through the base repository built on ISQLiteService and, by default,
 * narrows them to those whose Mode contains the app's active mode. The Unfiltered methods return
 * the base results unchanged, and both count methods count only the filtered set.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class SpeedrunCategoryDatabaseRepository : BaseDataDatabaseRepository<SpeedrunCategory>, ISpeedrunCategoryDatabaseRepository
    {
        #region Construction
        private readonly IAppSettings _settings;

        public SpeedrunCategoryDatabaseRepository(IAppSettings settings, ISQLiteService sqliteService)
            : base(sqliteService)
        {
            _settings = settings;
        }
        #endregion

        #region Override
        /// <summary>
        /// The Where is lazy, so ActiveMode is read when the result is enumerated, not when GetAll
        /// is called.
        /// </summary>
        public override IEnumerable<SpeedrunCategory> GetAll() => GetAllUnfiltered().Where(e =>
            e.Mode.Contains(_settings.ActiveMode));

        public IEnumerable<SpeedrunCategory> GetAllUnfiltered() => base.GetAll();

        public override async Task<IEnumerable<SpeedrunCategory>> GetAllAsync() => (await GetAllUnfilteredAsync().ConfigureAwait(false)).Where(e =>
            e.Mode.Contains(_settings.ActiveMode));

        public async Task<IEnumerable<SpeedrunCategory>> GetAllUnfilteredAsync() => await base.GetAllAsync().ConfigureAwait(false);
        #endregion

        #region Public API
        public int Count() => GetAll().Count();

        public async Task<int> CountAsync() => (await GetAllAsync().ConfigureAwait(false)).Count();
        #endregion
    }
}
