/*
 * Material describes a row of the "materials" table. Category and Availability are stored as
 * resource identifiers and are translated on each read through GetResourceText. The Has* flags let
 * a view hide values that are zero or empty. GetFilterRelevantContent assembles the text that the
 * searchable base class matches filters against.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Globalization;
    using System.Text;

    using Newtonsoft.Json;

    using SQLite;

    [Table("materials")]
    public class Material : SearchableDefaultBaseModel
    {
        /// <summary>
        /// Raw resource identifier as stored. The Category getter returns its translation instead.
        /// </summary>
        private string _category;

        private string _availability;

        [Column("category")]
        public string Category
        {
            get => this.GetResourceText(this._category);
            set => this._category = value;
        }

        [Column("group")]
        public string Group { get; set; }

        [Column("image")]
        public string Image { get; set; }

        [Column("sell_price")]
        public int SellPrice { get; set; }

        [Column("buy_price")]
        public int BuyPrice { get; set; }

        [Column("hp_recovery")]
        public double HpRecovery { get; set; }

        /// <summary>
        /// For example, HpRecovery 1.5 gives "1.5x ♥". string.Format without a provider uses the
        /// current culture for the number.
        /// </summary>
        [Ignore, JsonIgnore]
        public string HpText => string.Format("{0}x ♥", this.HpRecovery);

        [Column("fuse_attack")]
        public int FuseAttack { get; set; }

        [Column("availability")]
        public string Availability
        {
            get => this.GetResourceText(this._availability);
            set => this._availability = value;
        }

        [Ignore, JsonIgnore]
        public bool HasSellPrice => this.SellPrice != 0;

        [Ignore, JsonIgnore]
        public bool HasBuyPrice => this.BuyPrice != 0;

        /// <summary>
        /// Uses a tolerance of 0.001 rather than an exact comparison. A stored 0.0005 counts as no
        /// recovery.
        /// </summary>
        [Ignore, JsonIgnore]
        public bool HasHpRecovery => Math.Abs(this.HpRecovery - 0.0) > 0.001;

        [Ignore, JsonIgnore]
        public bool HasFuseAttack => this.FuseAttack > 0;

        /// <summary>
        /// Checks the translated value, so an identifier with no resource entry also yields false.
        /// </summary>
        [Ignore, JsonIgnore]
        public bool HasAvailability => !string.IsNullOrEmpty(this.Availability);

        /// <summary>
        /// Writes one value per line. In search mode the localized fields hold every supported
        /// language. repeatName adds the name a second time, so MatchCount counts name hits twice.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(this.Name);
            builder.AppendLine(this.Category);
            builder.AppendLine(this.SellPrice.ToString());
            // Formatted with the current culture, so the text holds the local decimal separator
            // (for example "1,5" under a comma culture).
            builder.AppendLine(this.HpRecovery.ToString(CultureInfo.CurrentCulture));
            builder.AppendLine(this.FuseAttack.ToString());
            builder.AppendLine(this.Availability);
            if (repeatName) builder.AppendLine(this.Name);

            return builder.ToString();
        }
    }
}
