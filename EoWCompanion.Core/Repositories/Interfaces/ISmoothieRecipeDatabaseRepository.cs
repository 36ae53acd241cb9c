/*
 * Repository contract for SmoothieRecipe records, adding a cache reset to the generic operations.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface ISmoothieRecipeDatabaseRepository : IDatabaseRepository<SmoothieRecipe>
    {
        void ResetCache();
    }
}
