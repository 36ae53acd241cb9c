/*
 * Generic data-access contract that the entity repositories extend. It covers lookup by integer
 * id, listing, filtering by predicate, counting and writes, with async forms of most of them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EoWCompanion.Core.Repositories
{
    public interface IDatabaseRepository<T>
    {
        T GetByID(int id);
        IEnumerable<T> GetAll();
        /// <summary>
        /// Takes a Func rather than an Expression, so an implementation can only apply it item by
        /// item and cannot translate it into a query.
        /// </summary>
        IEnumerable<T> GetFiltered(Func<T, bool> filter);
        T GetFilteredFirst(Func<T, bool> filter);
        int GetEntryCount();
        int Insert(T item);
        int Update(T item);
        int Delete(T item);
        int DeleteAll();

        Task<T> GetByIDAsync(int id);
        Task<IEnumerable<T>> GetAllAsync();
        Task<IEnumerable<T>> GetFilteredAsync(Func<T, bool> filter);
        Task<T> GetFilteredFirstAsync(Func<T, bool> filter);
        Task<int> InsertAsync(T item);
        Task<int> UpdateAsync(T item);
        Task<int> DeleteAsync(T item);
    }
}
