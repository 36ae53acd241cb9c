/*
 * Contract for collectable tabs keyed by a group; a tab can show a map entry and react to progress
 * changes.
 */
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.ViewModels
{
    public interface ICollectableTabViewModel
    {
        string GroupKey { get; }

        void ShowEntry(MapEntry entry);

        void ProgressChanged();
    }
}
