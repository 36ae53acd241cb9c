/*
 * Mode holds a row of "modes". Name is stored as a resource identifier and is translated on every
 * read.
 */
namespace EoWCompanion.Core.Model.Data
{
    using SQLite;

    [Table("modes")]
    public class Mode : ResourceBaseModel
    {
        private string _name;

        [Column("key")]
        public string Key { get; set; }

        [Column("name")]
        public string Name
        {
            get => this.GetResourceText(this._name);
            set => this._name = value;
        }
    }
}
