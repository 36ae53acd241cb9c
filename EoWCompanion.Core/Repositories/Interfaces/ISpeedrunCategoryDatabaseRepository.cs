/*
 * Repository contract for SpeedrunCategory records, adding nothing to the generic operations.
 */
using EoWCompanion.Core.Model.Data;
using System.Collections.Generic;

namespace EoWCompanion.Core.Repositories
{
    public interface ISpeedrunCategoryDatabaseRepository : IDatabaseRepository<SpeedrunCategory> { }
}
