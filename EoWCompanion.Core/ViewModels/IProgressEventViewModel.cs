/*
 * Contract for view models that attach and detach data property-changed handlers.
 */
namespace EoWCompanion.Core.ViewModels
{
    public interface IProgressEventViewModel
    {
        void RegisterDataPropertyChanged();

        void UnregisterDataPropertyChanged();
    }
}
