/*
 * Row of map_filter_special_values holding one string value for a given type.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_filter_special_values")]
    public class MapFilterSpecialValues : BaseModel
    {
        [Column("type")]
        public string Type { get; set; }

        [Column("value")]
        public string Value { get; set; }
    }
}
