/*
 * Maps one row of the "ingredients" table to an ingredient with an image. Its filter text is only
 * the name, written twice when repeatName is set.
 */
using SQLite;
using System.Runtime.CompilerServices;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("ingredients")]
    public class Ingredient : SearchableDefaultBaseModel
    {
        [Column("image")]
        public string Image { get; set; }

        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var filterText = new StringBuilder();
            filterText.AppendLine(Name);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
            return filterText.ToString();
        }
    }
}
