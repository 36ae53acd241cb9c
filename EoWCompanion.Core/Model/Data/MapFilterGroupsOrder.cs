/*
 * Row of map_filter_groups_order giving a filter group key its sort position and a flag for
 * whether its title is shown.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_filter_groups_order")]
    public class MapFilterGroupsOrder : BaseModel
    {
        [Column("group_key")]
        public string GroupKey { get; set; }

        [Column("group_order")]
        public int GroupOrder { get; set; }

        [Column("show_title")]
        public bool ShowTitle { get; set; }
    }
}
