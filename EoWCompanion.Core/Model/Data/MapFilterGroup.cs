/*
 * Row of map_filter_groups linking a group key to an entry type, with that type's order in the
 * group and a boolean default value.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_filter_groups")]
    public class MapFilterGroup : BaseModel
    {
        [Column("group_key")]
        public string GroupKey { get; set; }

        [Column("type")]
        public string Type { get; set; }

        [Column("type_order")]
        public int TypeOrder { get; set; }

        [Column("default_value")]
        public bool DefaultValue { get; set; }
    }
}
