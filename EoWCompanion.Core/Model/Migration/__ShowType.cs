/*
 * Lists the three show choices: all entries, undone ones, or done ones.
 */
namespace EoWCompanion.Core.Model.Migration
{
    public enum __ShowType
    {
        All,
        Undone,
        Done
    }
}
