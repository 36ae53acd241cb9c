/*
 * Maps a row of the online_resources table, adding language and URL columns, and gives its name,
 * language and URL as the text the searchable base filters on.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System.Text;
    using SQLite;

    [Table("online_resources")]
    public class OnlineResource : SearchableDefaultBaseModel
    {
        [Column("language")]
        public string Language { get; set; }

        [Column("url")]
        public string Url { get; set; }

        [Ignore]
        public bool IsActiveLanguage { get; set; }

        /// <summary>
        /// Each part goes on its own line; with repeatName the name is appended once more at the
        /// end.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var sb = new StringBuilder();
            sb.AppendLine(this.Name);
            sb.AppendLine(this.Language);
            sb.AppendLine(this.Url);
            if (repeatName)
            {
                sb.AppendLine(this.Name);
            }
            return sb.ToString();
        }
    }
}
