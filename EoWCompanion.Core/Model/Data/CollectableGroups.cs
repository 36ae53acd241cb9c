/*
 * Maps one collectable_groups row: a group key tied to a type, that type's ordering number and a
 * CombineKeys flag, plus the inherited id.
 */
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("collectable_groups")]
    public class CollectableGroups : BaseModel
    {
        [Column("group_key")]
        public string GroupKey { get; set; }

        [Column("type")]
        public string Type { get; set; }

        [Column("type_order")]
        public int TypeOrder { get; set; }

        [Column("combine_keys")]
        public bool CombineKeys { get; set; }
    }
}
