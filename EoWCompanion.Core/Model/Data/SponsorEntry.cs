/*
 * One contribution amount from a sponsor, tagged with its app and platform.
 */
namespace EoWCompanion.Core.Model.Data
{
  public class SponsorEntry
  {
    public string App { get; set; }
    public string Platform { get; set; }
    public double Value { get; set; }
  }
}
