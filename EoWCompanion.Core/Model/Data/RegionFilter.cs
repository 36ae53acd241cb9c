/*
 * A "region_filter" row links a key and a map identifier to a polygon. The polygon is persisted as
 * JSON text in one column and used in parsed form through PolygonPoints.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System.Collections.Generic;

    using JetBrains.Annotations;

    using Newtonsoft.Json;

    using SQLite;

    [Table("region_filter")]
    public class RegionFilter : BaseModel
    {
        [Column("key"), UsedImplicitly]
        public string Key { get; set; }

        [Column("map")]
        public string Map { get; set; }

        /// <summary>
        /// Converts in both directions. SQLite reads the getter, which serializes PolygonPoints;
        /// loading a row calls the setter, which parses the text. For example, "[[1,2],[3,4]]"
        /// gives two points, and null or "" gives null.
        /// </summary>
        [Column("polygon")]
        public string Polygon
        {
            get => this.PolygonPoints != null ? JsonConvert.SerializeObject(this.PolygonPoints) : null;
            set => this.PolygonPoints = !string.IsNullOrEmpty(value) ? JsonConvert.DeserializeObject<IEnumerable<double[]>>(value) : null;
        }

        /// <summary>
        /// Only Polygon's setter assigns this.
        /// </summary>
        [Ignore, JsonIgnore]
        public IEnumerable<double[]> PolygonPoints { get; private set; }
    }
}
