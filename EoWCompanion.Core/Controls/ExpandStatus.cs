/*
 * Four values: two ongoing transitions and the two states they reach.
 */
namespace EoWCompanion.Core.Controls
{
    public enum ExpandStatus
    {
        Expanding,
        Expanded,
        Collapsing,
        Collapsed
    }
}
