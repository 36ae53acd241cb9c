/*
 * Reads speedrun steps through the base repository built on ISQLiteService and counts the ones
 * that belong to given category keys.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using System.Linq;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public class SpeedrunStepDatabaseRepository : BaseDataDatabaseRepository<SpeedrunStep>, ISpeedrunStepDatabaseRepository
    {
        #region Construction
        public SpeedrunStepDatabaseRepository(ISQLiteService sqliteService)
            : base(sqliteService)
        {
        }
        #endregion

        #region Public API
        /// <summary>
        /// Loads every step and counts in memory those whose CategoryKey matches any passed key;
        /// with no keys the count is 0.
        /// </summary>
        public int StepCountForCategories(params string[] categories) => GetAll().Count(e => categories.Contains(e.CategoryKey));

        public async Task<int> StepCountForCategoriesAsync(params string[] categories) => (await GetAllAsync().ConfigureAwait(false)).Count(e => categories.Contains(e.CategoryKey));
        #endregion
    }
}
