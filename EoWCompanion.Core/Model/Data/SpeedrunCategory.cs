/*
 * SpeedrunCategory is a "speedrun_categories" row with a translated name. SpeedrunEntry is an
 * unmapped leaderboard entry whose getters shorten platform names and flatten extra data for
 * display.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Newtonsoft.Json;

    using SQLite;

    [Table("speedrun_categories")]
    public class SpeedrunCategory : ResourceBaseModel
    {
        private string _name;

        [Column("key")]
        public string Key { get; set; }

        [Column("game_id")]
        public string GameID { get; set; }

        [Column("name")]
        public string Name
        {
            get => this.GetResourceText(this._name);
            set => this._name = value;
        }

        [Column("icon")]
        public string Icon { get; set; }

        [Column("mode")]
        public string Mode { get; set; }
    }

    public class SpeedrunEntry
    {
        private string _platform;

        public string ID { get; set; }

        public string Place { get; set; }

        public string PlayerName { get; set; }

        public string PlayerRegion { get; set; }

        public string RunDate { get; set; }

        /// <summary>
        /// Nullable, so a missing submission date or time stays distinguishable from a zero value.
        /// </summary>
        public DateTime? Submitted { get; set; }

        public TimeSpan? Time { get; set; }

        public string Platform
        {
            // Replaces two long platform names with short forms. A null platform stays null.
            get => this._platform?.Replace("Virtual Console", "VC").Replace("Nintendo Entertainment System", "NES");
            set => this._platform = value;
        }

        public string PlatformRegion { get; set; }

        public bool Emulated { get; set; }

        public string Video { get; set; }

        public KeyValuePair<string, string>[] AdditionalData { get; set; }

        /// <summary>
        /// Joins the trimmed values and drops the keys. For example, " A" and "B " give "A, B", and
        /// a null value leaves an empty segment.
        /// </summary>
        public string AdditionalDataValueString => string.Join(", ", this.AdditionalData.Select(d => d.Value?.Trim()));
    }
}
