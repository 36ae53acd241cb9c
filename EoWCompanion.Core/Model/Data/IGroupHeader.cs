/*
 * Gives a group header a single read-only key string.
 */
namespace EoWCompanion.Core.Model.Data
{
    public interface IGroupHeader
    {
        string HeaderKey { get; }
    }
}
