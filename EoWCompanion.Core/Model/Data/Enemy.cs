/*
 * Maps one row of the "enemies" table to an enemy record with plain stats and text fields.
 * Category, description, locations and drops keep their stored values in private fields and pass
 * through GetResourceText when read. The Has flags test those stored values or the raw numbers
 * directly, so a flag can be true even when the resolved text is empty. The flags carry JsonIgnore
 * and are left out of JSON output. GetFilterRelevantContent assembles the searchable text,
 * including a localized mode name.
 */
using Newtonsoft.Json;
using SQLite;
using System.Runtime.CompilerServices;
using EoWCompanion.Core.Resources;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("enemies")]
    public class Enemy : SearchableDefaultBaseModel, IModeFiltered
    {
        #region Attributes

        private string _category;
        private string _description;

        private string _locations;

        private string _drops;

        #endregion

        #region Properties

        [Column("type")]
        public string Type { get; set; }

        [Column("kind")]
        public EnemyKind Kind { get; set; }

        [Column("category")]
        public string Category
        {
            get => GetResourceText(_category);
            set => _category = value;
        }
        
        [Column("description")]
        public string Description
        {
            get => GetResourceText(_description);
            set => _description = value;
        }

        [Column("image")]
        public string Image { get; set; }

        [Column("hp")]
        public int HealthPoints { get; set; }

        [Column("melee_attack")]
        public int MeleeAttack { get; set; }

        [Column("range_attack")]
        public int RangeAttack { get; set; }

        [Column("locations")]
        public string Locations
        {
            get => GetResourceText(_locations);
            set => _locations = value;
        }

        [Column("drops")]
        public string Drops
        {
            get => GetResourceText(_drops);
            set => _drops = value;
        }

        [Column("mode")]
        public string Mode { get; set; }

        [JsonIgnore]
        public bool HasDescription => !string.IsNullOrEmpty(_description);

        [JsonIgnore]
        public bool HasImage => !string.IsNullOrEmpty(Image);

        /// <summary>
        /// A stat of zero counts as absent, while any negative value counts as present.
        /// </summary>
        [JsonIgnore]
        public bool HasHealthPoints => HealthPoints != 0;

        [JsonIgnore]
        public bool HasMeleeAttack => MeleeAttack != 0;

        [JsonIgnore]
        public bool HasRangeAttack => RangeAttack != 0;

        /// <summary>
        /// True when either attack value is non-zero; for example, melee 0 and range 15 gives true.
        /// </summary>
        [JsonIgnore]
        public bool HasAttack => HasMeleeAttack || HasRangeAttack;

        [JsonIgnore]
        public bool HasLocations => !string.IsNullOrEmpty(_locations);

        [JsonIgnore]
        public bool HasDrops => !string.IsNullOrEmpty(_drops);
        
        #endregion

        protected override string GetFilterRelevantContent(bool repeatName)
        {
			var filterText = new StringBuilder();
			filterText.AppendLine(Name);
            filterText.AppendLine(Category);
            // Looks up the mode name under ActiveMode_{Mode}_Name. If that resource is missing,
            // GetString returns null and AppendLine adds only an empty line, so building the
            // filter text still succeeds.
            filterText.AppendLine(AppResources.ResourceManager.GetString("ActiveMode_" + Mode + "_Name"));
            filterText.AppendLine(Type);
            filterText.AppendLine(Description);
            filterText.AppendLine(Locations);
            filterText.AppendLine(Drops);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
			return filterText.ToString();
        }

    }
}
