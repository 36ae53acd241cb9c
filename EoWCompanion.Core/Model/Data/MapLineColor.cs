/*
 * Row of map_line_colors assigning a colour string to a line type on a given map.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_line_colors")]
    public class MapLineColor : BaseModel
    {
        [Column("map")]
        public string Map { get; set; }

        [Column("type")]
        public string Type { get; set; }

        [Column("color")]
        public string Color { get; set; }
    }
}
