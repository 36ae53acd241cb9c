/*
 * Row of map_theme_colors giving the colour string that a theme uses for a given map.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_theme_colors")]
    public class MapThemeColor : BaseModel
    {
        [Column("theme")]
        public string Theme { get; set; }

        [Column("map")]
        public string Map { get; set; }

        [Column("color")]
        public string Color { get; set; }
    }
}
