/*
 * Maps one row of the "strategies" table to a strategy with an image and a note. The note is
 * stored raw and resolved through GetResourceText when read. The filter text is the name, then the
 * resolved note, then the name again when repeatName is set.
 */
using SQLite;
using System.Runtime.CompilerServices;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("strategies")]
    public class EnemyStrategy : SearchableDefaultBaseModel
    {
        #region Attributes

        private string _note;

        #endregion

        [Column("image")]
        public string Image { get; set; }

        [Column("note")]
        public string Note
        {
            get => GetResourceText(_note);
            set => _note = value;
        }

        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var filterText = new StringBuilder();
            filterText.AppendLine(Name);
            filterText.AppendLine(Note);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
            return filterText.ToString();
        }
    }
}
