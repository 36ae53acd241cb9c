/*
 * A sponsor with a name, an image and its per-app contributions.
 */
namespace EoWCompanion.Core.Model.Data
{
  using System.Linq;

  public class Sponsor
  {
    public string Name { get; set; }
    public string ImageUrl { get; set; }
    public SponsorEntry[] Data { get; set; }
    public double Value
    {
      get
      {
        // Sum of all entries' values; an empty Data array gives 0.
        return this.Data.Sum(d => d.Value);
      }
    }
  }
}
