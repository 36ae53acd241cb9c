/*
 * Repository contract for SpeedrunStep records, adding a step count taken across several
 * categories.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface ISpeedrunStepDatabaseRepository : IDatabaseRepository<SpeedrunStep>
    {
        int StepCountForCategories(params string[] categories);
    }
}
