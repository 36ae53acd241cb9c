/*
 * Maps one row of the "items" table to an item with a category and a description resolved through
 * GetResourceText. Filtering combines the name, the stored category and the resolved description.
 */
using SQLite;
using System.Runtime.CompilerServices;
using EoWCompanion.Core.Resources;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("items")]
    public class ItemEntry : SearchableDefaultBaseModel, IAutomatonPart
    {
        #region Attributes

        private string _description;

        #endregion

        #region Properties

        [Column("image")]
        public string Image { get; set; }

        /// <summary>
        /// Constant false, with no column and no setter, so an item entry never reports itself as
        /// done.
        /// </summary>
        public bool IsDone => false;

        [Column("category")]
        public string Category { get; set; }

        [Column("description")]
        public string Description
        {
            get => GetResourceText(_description);
            set => _description = value;
        }

        #endregion


        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var filterText = new StringBuilder();
            filterText.AppendLine(Name);
            // The category is appended as stored, without resource resolution.
            filterText.AppendLine(Category);
            filterText.AppendLine(Description);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
            return filterText.ToString();
        }

    }
}
