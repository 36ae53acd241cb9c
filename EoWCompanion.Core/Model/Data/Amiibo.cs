/*
 * Models one amiibo row of the amiibos table as a progress item whose setters skip unchanged
 * values and call OnPropertyChanged. Most text columns are stored raw in backing fields but read
 * back through GetResourceText. Every field that feeds HtmlContent also raises a change for
 * HtmlContent. HtmlContent and GetFilterRelevantContent rebuild their text from the current values
 * on each call: the first as an HTML fragment, the second as newline-separated text for filtering.
 */
using EoWCompanion.Core.Resources;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Globalization;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("amiibos")]
    public class Amiibo : ProgressBaseModel
    {
        /// <summary>
        /// Setters compare against these raw fields, not against the getter output. Getters that
        /// pass through GetResourceText may therefore return something other than what was
        /// assigned.
        /// </summary>
        private string _image;
        private string _collection;
        private string _releaseDateString;
        private string _description;
        private string _primaryReward;
        private string _secondaryReward;
        private string _drop;

        [Column("image")]
        public string Image
        {
            get => _image;

            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal)) return;

                _image = value;

                OnPropertyChanged(nameof(Image));
            }
        }

        [Column("collection")]
        public string Collection
        {
            get => GetResourceText(_collection);
            set
            {
                if (string.Equals(_collection, value, StringComparison.Ordinal)) return;

                _collection = value;

                OnPropertyChanged(nameof(Collection));
            }
        }

        [Column("release_date")]
        public string ReleaseDateString
        {
            get => _releaseDateString;

            set
            {
                if (string.Equals(_releaseDateString, value, StringComparison.Ordinal)) return;

                _releaseDateString = value;

                // HtmlContent is notified as well because it formats this date. Image and
                // Collection skip that call, since HtmlContent never reads them.
                OnPropertyChanged(nameof(HtmlContent));
                OnPropertyChanged(nameof(ReleaseDateString));
            }
        }

        [Column("description")]
        public string Description
        {
            get => GetResourceText(_description);
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;

                _description = value;

                OnPropertyChanged(nameof(HtmlContent));
                OnPropertyChanged(nameof(Description));
            }
        }

        [Column("primary_reward")]
        public string PrimaryReward
        {
            get => GetResourceText(_primaryReward);
            set
            {
                if (string.Equals(_primaryReward, value, StringComparison.Ordinal)) return;

                _primaryReward = value;

                OnPropertyChanged(nameof(HtmlContent));
                OnPropertyChanged(nameof(PrimaryReward));
            }
        }

        [Column("secondary_reward")]
        public string SecondaryReward
        {
            get => GetResourceText(_secondaryReward);
            set
            {
                if (string.Equals(_secondaryReward, value, StringComparison.Ordinal)) return;

                _secondaryReward = value;

                OnPropertyChanged(nameof(HtmlContent));
                OnPropertyChanged(nameof(SecondaryReward));
            }
        }

        [Column("drop")]
        public string Drop
        {
            get => GetResourceText(_drop);
            set
            {
                if (string.Equals(_drop, value, StringComparison.Ordinal)) return;

                _drop = value;

                OnPropertyChanged(nameof(HtmlContent));
                OnPropertyChanged(nameof(Drop));
            }
        }

        /// <summary>
        /// True only when the inherited Key is non-null and non-empty. AmiiboGroup counts only such
        /// amiibos among its children.
        /// </summary>
        [Ignore, JsonIgnore]
        public bool IsTrackable => !string.IsNullOrEmpty(Key);

        [Ignore, JsonIgnore]
        public string HtmlContent
        {
            get
            {
                var html = new StringBuilder();

                if (!string.IsNullOrEmpty(ReleaseDateString))
                {
                    // The stored string must be exactly yyyy-MM-dd, or ParseExact throws
                    // FormatException. The invariant culture keeps parsing independent of the
                    // device locale, while ToShortDateString formats in the current culture.
                    var date = DateTime.ParseExact(ReleaseDateString, "yyyy-MM-dd", CultureInfo.InvariantCulture);

                    html.Append($"<b>{AppResources.Amiibo_HtmlContent_Release}</b> {date.ToShortDateString()}<br /><br />");
                }

                // Description is always written, so with no date and an empty description the
                // fragment starts with two breaks.
                html.Append($"{Description}<br /><br />");

                // Presence is tested on the raw field, but the shown text comes from the
                // PrimaryReward getter; the secondary reward and drop lines below work the same
                // way.
                if (!string.IsNullOrEmpty(_primaryReward))
                {
                    html.Append($"<b>{AppResources.Amiibo_HtmlContent_PrimaryReward}</b> {PrimaryReward}<br /><br />");
                }

                if (!string.IsNullOrEmpty(_secondaryReward))
                {
                    html.Append($"<b>{AppResources.Amiibo_HtmlContent_SecondaryReward}</b> {SecondaryReward}<br /><br />");
                }

                if (!string.IsNullOrEmpty(_drop))
                {
                    // Only this last section ends with a single break.
                    html.Append($"<b>{AppResources.Amiibo_HtmlContent_Drop}</b> {Drop}<br />");
                }

                return html.ToString();
            }
        }

        /// <summary>
        /// Writes one line per field in a fixed order, and a null field gives an empty line because
        /// AppendLine(null) writes only the terminator. When repeatName is true, Name is added
        /// again at the end.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var content = new StringBuilder();
            content.AppendLine(Name);
            content.AppendLine(Collection);
            content.AppendLine(ReleaseDateString);
            content.AppendLine(Description);
            content.AppendLine(PrimaryReward);
            content.AppendLine(SecondaryReward);
            content.AppendLine(Drop);

            if (repeatName) content.AppendLine(Name);

            return content.ToString();
        }
    }
}
