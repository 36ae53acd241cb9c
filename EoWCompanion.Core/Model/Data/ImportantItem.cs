/*
 * Maps one row of the "important_items" table to a progress-tracked item whose persisted setters
 * skip unchanged values and otherwise raise a change notification. Source is stored raw and
 * resolved through GetResourceText when read. MapEntriesRegex drives the derived
 * HasMapEntriesRegex flag. MapEntriesCount is a runtime-only value marked Ignore and JsonIgnore,
 * so it is neither stored nor serialized and starts at zero on each load. Filtering uses only the
 * name and the resolved source.
 */
using Newtonsoft.Json;
using SQLite;
using System.Runtime.CompilerServices;
using EoWCompanion.Core.Resources;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("important_items")]
    public class ImportantItem : ProgressBaseModel
    {
        #region Attributes

        private string _source;
        private string image;
        private bool isTrackable;
        private string mapEntriesRegex;
        private int mapEntriesCount;

        #endregion

        #region Properties

        [Column("image")]
        public string Image
        {
            get => image;
            set
            {
                if (string.Equals(image, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                image = value;
                OnPropertyChanged();
            }
        }

        [Column("source")]
        public string Source
        {
            get => GetResourceText(_source);
            set
            {
                if (string.Equals(_source, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _source = value;
                OnPropertyChanged();
            }
        }

        [Column("trackable")]
        public bool IsTrackable
        {
            get => isTrackable;
            set
            {
                if (isTrackable == value)
                {
                    return;
                }
                isTrackable = value;
                OnPropertyChanged();
            }
        }

        [Column("map_entries_regex")]
        public string MapEntriesRegex
        {
            get => mapEntriesRegex;
            set
            {
                if (string.Equals(mapEntriesRegex, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                mapEntriesRegex = value;
                // The derived flag has no setter of its own, so this notification is how bindings
                // learn it changed; for example, going from null to a pattern turns it true.
                OnPropertyChanged(nameof(HasMapEntriesRegex));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Ignore keeps this computed flag out of the table schema.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool HasMapEntriesRegex => !string.IsNullOrEmpty(MapEntriesRegex);

        [Ignore]
        [JsonIgnore]
        public int MapEntriesCount
        {
            get => mapEntriesCount;
            set
            {
                if (mapEntriesCount == value)
                {
                    return;
                }
                mapEntriesCount = value;
                OnPropertyChanged();
            }
        }
       
        #endregion

        protected override string GetFilterRelevantContent(bool repeatName)
        {
            // Image, trackability and map data do not take part in filtering.
            var filterText = new StringBuilder();
            filterText.AppendLine(Name);
            filterText.AppendLine(Source);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
            return filterText.ToString();
        }

    }
}
