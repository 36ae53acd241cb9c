/*
 * Row of map_labels giving the label style for a type, with font size, foreground and halo colours
 * as strings, and minimum and maximum visibility bounds.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_labels")]
    public class MapLabel : BaseModel
    {
        [Column("type")]
        public string Type { get; set; }

        [Column("fontsize")]
        public int Fontsize { get; set; }

        [Column("forecolor")]
        public string Forecolor { get; set; }

        [Column("halocolor")]
        public string Halocolor { get; set; }

        [Column("min_visible")]
        public double MinVisible { get; set; }

        [Column("max_visible")]
        public double MaxVisible { get; set; }
    }
}
