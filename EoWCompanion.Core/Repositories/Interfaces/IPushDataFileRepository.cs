/*
 * Standalone contract for PushData, not built on the generic repository. It lists entries as an
 * array and counts, adds, removes and modifies them.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Repositories
{
    public interface IPushDataFileRepository
    {
        PushData[] GetAll();
        int Count();
        void AddData(PushData data);
        void RemoveData(PushData data);
        void ModifyData(PushData data);
    }
}
