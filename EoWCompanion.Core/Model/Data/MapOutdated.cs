/*
 * Row of maps_outdated pairing a map file name with an MD5 hash string.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("maps_outdated")]
    public class MapOutdated : BaseModel
    {
        [Column("file")]
        public string File { get; set; }

        [Column("md5")]
        public string MD5 { get; set; }
    }
}
