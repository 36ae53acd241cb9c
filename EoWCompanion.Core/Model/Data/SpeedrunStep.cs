/*
 * SQLite-mapped row for one step of a speedrun category, placed within its category by Order.
 */
namespace EoWCompanion.Core.Model.Data
{
  using SQLite;

  [Table("speedrun_steps")]
  public class SpeedrunStep : ResourceBaseModel
  {
    private string _name;

    [Column("category_key")]
    public string CategoryKey { get; set; }

    [Column("order")]
    public int Order { get; set; }

    [Column("name")]
    public string Name
    {
      // The raw value is stored as set and passed through GetResourceText on each read.
      get
      {
        return this.GetResourceText(this._name);
      }
      set
      {
        this._name = value;
      }
    }

    [Column("icon")]
    public string Icon { get; set; }
  }
}
