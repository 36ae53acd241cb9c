/*
 * Row of map_marker describing markers of one type. It holds their drawing order, the Collectable,
 * Popup and Navigation flags, and minimum and maximum visibility bounds.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_marker")]
    public class MapMarker : BaseModel
    {
        [Column("drawing_order")]
        public int DrawingOrder { get; set; }

        [Column("type")]
        public string Type { get; set; }

        [Column("collectable")]
        public bool Collectable { get; set; }

        [Column("popup")]
        public bool Popup { get; set; }

        [Column("navigation")]
        public bool Navigation { get; set; }

        [Column("min_visible")]
        public double MinVisible { get; set; }

        [Column("max_visible")]
        public double MaxVisible { get; set; }

    }
}
