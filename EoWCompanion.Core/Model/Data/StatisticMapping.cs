/*
 * SQLite-mapped statistic definition with an icon, a name, a sort order and its assigned types
 * stored as one string.
 */
namespace EoWCompanion.Core.Model.Data
{
  using Newtonsoft.Json;
  using SQLite;
  using System;

  [Table("statistics")]
  public class StatisticMapping : BaseModel
  {
    [Column("icon")]
    public string Icon { get; set; }

    [Column("name")]
    public string Name { get; set; }

    [Column("assigned_types")]
    public string AssignedTypes { get; set; }

    [Ignore]
    [JsonIgnore]
    public string[] AssignedTypesArray
    {
      get
      {
        // Splits on commas or semicolons and drops empty parts, so "a,;b" gives ["a", "b"].
        return this.AssignedTypes.Split(new string[] { ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
      }
    }

    [Column("sort_order")]
    public int SortOrder { get; set; }
  }
}
