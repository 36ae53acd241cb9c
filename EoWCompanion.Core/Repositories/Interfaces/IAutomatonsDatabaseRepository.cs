/*
 * Extends the automaton repository contract with one cache reset method.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IAutomatonsDatabaseRepository : IDatabaseRepository<Automaton>
    {
        void ResetCache();
    }
}
