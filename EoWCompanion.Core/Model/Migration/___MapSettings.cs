/*
 * Maps the map_settings table, in which each Show property is its own boolean column, plus a show
 * type, a zoom filter flag and an id. All members are plain auto-properties. Only ShowType,
 * ZoomFilter and ID have initializers, so every Show flag starts false in a new instance.
 */
using SQLite;
namespace EoWCompanion.Core.Model.Migration
{
    /// <summary>
    /// The Table attribute fixes the table name, so renaming the class leaves the mapping to
    /// map_settings unchanged.
    /// </summary>
    [Table("map_settings")]
    public class __MapSettings
    {
        /// <summary>
        /// Its column is region_borders, without the show_ prefix the other Show flags use, so the
        /// column name cannot be derived from the property name.
        /// </summary>
        [Column("region_borders")]
        public bool ShowRegionBorders { get; set; }

        [Column("show_towers")]
        public bool ShowTowers { get; set; }

        [Column("show_shrines")]
        public bool ShowShrines { get; set; }

        [Column("show_ex_shrines")]
        public bool ShowExShrines { get; set; }

        [Column("show_lab")]
        public bool ShowLab { get; set; }

        [Column("show_mainquests")]
        public bool ShowMainquests { get; set; }

        [Column("show_sidequests")]
        public bool ShowSidequests { get; set; }

        [Column("show_shrinequest")]
        public bool ShowShrinequest { get; set; }

        [Column("show_champion_trial")]
        public bool ShowChampionTrial { get; set; }

        [Column("show_objective")]
        public bool ShowObjective { get; set; }

        [Column("show_seeds")]
        public bool ShowSeeds { get; set; }

        [Column("show_ex_treasure")]
        public bool ShowExTreasure { get; set; }

        [Column("show_xc2_treasure")]
        public bool ShowXc2Treasure { get; set; }

        [Column("show_treasure")]
        public bool ShowTreasure { get; set; }

        [Column("show_memories")]
        public bool ShowMemories { get; set; }

        [Column("show_diaries")]
        public bool ShowDiaries { get; set; }

        [Column("show_talus")]
        public bool ShowTalus { get; set; }

        [Column("show_hinox")]
        public bool ShowHinox { get; set; }

        [Column("show_molduga")]
        public bool ShowMolduga { get; set; }

        [Column("show_lynel")]
        public bool ShowLynel { get; set; }

        [Column("show_guardian")]
        public bool ShowGuardian { get; set; }

        [Column("show_wizzrobe")]
        public bool ShowWizzrobe { get; set; }

        [Column("show_enemy_camp")]
        public bool ShowEnemyCamp { get; set; }

        [Column("show_other_enemy")]
        public bool ShowOtherEnemy { get; set; }

        [Column("show_villages")]
        public bool ShowVillages { get; set; }

        [Column("show_stable")]
        public bool ShowStable { get; set; }

        [Column("show_armor")]
        public bool ShowArmor { get; set; }

        [Column("show_dye")]
        public bool ShowDye { get; set; }

        [Column("show_inn")]
        public bool ShowInn { get; set; }

        [Column("show_jewelry")]
        public bool ShowJewelry { get; set; }

        [Column("show_store")]
        public bool ShowStore { get; set; }

        [Column("show_dinraal")]
        public bool ShowDinraal { get; set; }

        [Column("show_farosh")]
        public bool ShowFarosh { get; set; }

        [Column("show_naydra")]
        public bool ShowNaydra { get; set; }

        [Column("show_important_location")]
        public bool ShowImportantLocation { get; set; }

        [Column("show_fountain")]
        public bool ShowFountain { get; set; }

        [Column("show_campfire")]
        public bool ShowCampfire { get; set; }

        [Column("show_statue")]
        public bool ShowStatue { get; set; }

        [Column("show_spring")]
        public bool ShowSpring { get; set; }

        [Column("show_pot")]
        public bool ShowPot { get; set; }

        [Column("show_raft")]
        public bool ShowRaft { get; set; }

        [Column("show_blupee")]
        public bool ShowBlupee { get; set; }

        [Column("show_cracked_walls")]
        public bool ShowCrackedWalls { get; set; }

        [Column("show_other")]
        public bool ShowOther { get; set; }

        /// <summary>
        /// Unlike the flags, which start false, ShowType starts at __ShowType.Undone in a new
        /// instance. A row read from the table replaces it with the stored value.
        /// </summary>
        [Column("show_type")]
        public __ShowType ShowType { get; set; } = __ShowType.Undone;

        /// <summary>
        /// ZoomFilter is the only boolean here that defaults to true.
        /// </summary>
        [Column("zoom_filter")]
        public bool ZoomFilter { get; set; } = true;

        /// <summary>
        /// ID defaults to 1 and is the NotNull primary key, so new instances all use the same key
        /// unless ID is changed.
        /// </summary>
        [Column("id")]
        [PrimaryKey, NotNull]
        public int ID { get; set; } = 1;
    }
}
