/*
 * SQLite-mapped tip with an icon and resource-resolved content, which also supplies text for
 * searching.
 */
namespace EoWCompanion.Core.Model.Data
{
  using System.Text;
  using SQLite;

  [Table("tips_and_tricks")]
  public class TipsAndTricks : SearchableDefaultBaseModel
  {
    private string _content;

    [Column("icon")]
    public string Icon { get; set; }

    [Column("content")]
    public string Content
    {
      get
      {
        return this.GetResourceText(this._content);
      }
      set
      {
        this._content = value;
      }
    }

    /// <summary>
    /// Search text is the name, then the content, one per line; repeatName adds the name again
    /// after the content.
    /// </summary>
    protected override string GetFilterRelevantContent(bool repeatName)
    {
      var sb = new StringBuilder();
      sb.AppendLine(this.Name);
      sb.AppendLine(this.Content);
      if (repeatName)
      {
        sb.AppendLine(this.Name);
      }
      return sb.ToString();
    }
  }
}
