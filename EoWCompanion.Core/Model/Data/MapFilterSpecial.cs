/*
 * Row of map_filter_special pairing a type and key with a default value held as a string.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_filter_special")]
    public class MapFilterSpecial : BaseModel
    {
        [Column("type")]
        public string Type { get; set; }

        [Column("key")]
        public string Key { get; set; }

        [Column("default_value")]
        public string DefaultValue { get; set; }
    }
}
