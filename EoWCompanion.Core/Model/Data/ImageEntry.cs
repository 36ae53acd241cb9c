/*
 * Maps one row of the "images" table: a named image with its pixel width, its height and its raw
 * byte data held in a single column.
 */
using SQLite;
using System.Runtime.CompilerServices;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.Model.Data
{
    [Table("images")]
    public class ImageEntry : BaseModel
    {
        [Column("name")]
        public string Name { get; set; }

        [Column("width")]
        public int Width { get; set; }

        [Column("height")]
        public int Height { get; set; }

        [Column("data")]
        public byte[] Data { get; set; }
    }
}
