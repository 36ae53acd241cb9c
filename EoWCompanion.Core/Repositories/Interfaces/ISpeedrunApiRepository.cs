/*
 * Contract that fetches the speedrun entries of one category asynchronously, as an array.
 */
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface ISpeedrunApiRepository
    {
        Task<SpeedrunEntry[]> GetEntriesAsync(SpeedrunCategory category);
    }
}
