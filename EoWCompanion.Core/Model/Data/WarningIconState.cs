/*
 * Lists the three states of a warning icon: none, warning or error.
 */
namespace EoWCompanion.Core.Model.Data
{
    public enum WarningIconState
    {
        None,
        Warning,
        Error
    }
}
