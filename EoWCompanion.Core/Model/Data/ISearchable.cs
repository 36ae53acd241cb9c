/*
 * Pairs a key with a check of whether a filter string matches.
 */
namespace EoWCompanion.Core.Model.Data
{
    public interface ISearchable
    {
        string Key { get; }

        bool DoesMatch(string filter);
    }
}
