/*
 * Exposes one read-only Mode string for implementers to report.
 */
namespace EoWCompanion.Core.Model.Data
{
    public interface IModeFiltered
    {
        string Mode { get; }
    }
}
