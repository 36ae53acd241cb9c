/*
 * Maps a settings table row of app-wide state: counters, unlock flags, sync values and the last
 * focused map position. Each property is a plain auto-property, so reads and writes do no
 * checking. The Column attributes alone decide the SQL column names.
 */
using SQLite;
namespace EoWCompanion.Core.Model.Migration
{
    [Table("settings")]
    public class ___AppSettings
    {
        /// <summary>
        /// Held as ushort, so the version can range only from 0 to 65535.
        /// </summary>
        [Column("database_version")]
        public ushort DatabaseVersion { get; set; }

        [Column("app_start_counter")]
        public int AppStartCounter { get; set; }

        [Column("last_support_required_app_start_counter")]
        public int LastSupportRequiredAppStartCounter { get; set; }

        [Column("verified_unique_id")]
        public bool VerifiedUniqueID { get; set; }

        [Column("startup_link_tutorial_shown")]
        public bool StartupLinkTutorialShown { get; set; }

        [Column("remove_ads")]
        public bool RemoveAds { get; set; }

        /// <summary>
        /// The unlock flags use column names without the Unlock prefix, such as recipes and
        /// allpages. The attribute, not the property name, has to stay in step with the existing
        /// columns.
        /// </summary>
        [Column("recipes")]
        public bool UnlockRecipes { get; set; }

        [Column("armor")]
        public bool UnlockArmor { get; set; }

        [Column("compendium")]
        public bool UnlockCompendium { get; set; }

        [Column("monster")]
        public bool UnlockMonster { get; set; }

        [Column("dragon")]
        public bool UnlockDragon { get; set; }

        [Column("material")]
        public bool UnlockMaterial { get; set; }

        [Column("weapon_details")]
        public bool UnlockWeaponDetails { get; set; }

        [Column("allpages")]
        public bool UnlockAllPages { get; set; }

        [Column("map_database_completed")]
        public bool MapDatabaseCompleted { get; set; }

        /// <summary>
        /// Every new instance starts with ID 1, so instances that keep the default share one
        /// primary key.
        /// </summary>
        [Column("id")]
        [PrimaryKey, NotNull]
        public int ID { get; set; } = 1;

        [Column("cloud_sync_slot")]
        public int CloudSyncSlot { get; set; }

        [Column("progress_sync_id")]
        public string ProgressSyncID { get; set; }

        [Column("focus_map_resolution")]
        public double FocusMapResolution { get; set; }

        [Column("focus_map_latitude")]
        public double FocusMapLatitude { get; set; }

        [Column("focus_map_longitude")]
        public double FocusMapLongitude { get; set; }

        [Column("color_blind_mode")]
        public bool ColorBlindMode { get; set; }
    }
}
