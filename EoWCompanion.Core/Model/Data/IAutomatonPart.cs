/*
 * Exposes an automaton part's key, display name, image and done state.
 */
namespace EoWCompanion.Core.Model.Data
{
    public interface IAutomatonPart
    {
        string Key { get; }
        string Name { get; }
        string Image { get; }
        bool IsDone { get; }
    }
}
