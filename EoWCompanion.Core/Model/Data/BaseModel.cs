/*
 * Gives each derived table row an auto-incremented integer primary key in column id, which JSON
 * serialization skips.
 */
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    public abstract class BaseModel
    {
        [JsonIgnore, PrimaryKey, AutoIncrement, Column("id")]
        public int ID { get; set; }
    }
}
