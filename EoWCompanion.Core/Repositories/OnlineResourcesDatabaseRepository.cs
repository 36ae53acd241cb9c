/*
 * Repository for OnlineResource rows that inherits all its database behaviour from
 * BaseDataDatabaseRepository without changes.
 */
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
  public class OnlineResourcesDatabaseRepository : BaseDataDatabaseRepository<OnlineResource>, IOnlineResourcesDatabaseRepository
  {
    public OnlineResourcesDatabaseRepository(ISQLiteService sqliteService) : base(sqliteService) { }
  }
}
