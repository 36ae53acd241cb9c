/*
 * Generic repository contract over TPrimary that adds no members of its own.
 */
namespace EoWCompanion.Core.Repositories
{
    public interface IBaseKeySearchableDataDatabaseRepository<TPrimary> : IDatabaseRepository<TPrimary>
    {
    }
}
