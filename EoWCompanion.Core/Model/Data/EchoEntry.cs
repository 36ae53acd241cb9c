/*
 * Describes one echo row of the "echo" table as a change-notifying model. Each persisted setter
 * ignores an ordinally equal value; otherwise it stores the value and raises a property
 * notification through the ProgressBaseModel base. Cost also feeds the computed CostText, so its
 * setter notifies for CostText as well. Description keeps the stored value and resolves it through
 * GetResourceText when read. GetFilterRelevantContent joins the name, type and resolved
 * description into the text the base uses for filtering.
 */
using SQLite;
using System.Runtime.CompilerServices;
using EoWCompanion.Core.Resources;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("echo")]
    public class EchoEntry : ProgressBaseModel, IAutomatonPart
    {
        #region Attributes

        private string _description;
        private string image;
        private string type;
        private int cost;
        private string mapEntryKey;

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

        [Column("type")]
        public string Type
        {
            get => type;
            set
            {
                if (string.Equals(type, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                type = value;
                OnPropertyChanged();
            }
        }

        [Column("cost")]
        public int Cost
        {
            get => cost;
            set
            {
                if (cost == value)
                {
                    return;
                }
                cost = value;
                // Raised before the Cost notification so that bindings to the derived symbol text
                // refresh whenever the cost changes.
                OnPropertyChanged(nameof(CostText));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds one symbol per cost point, alternating ▲ on even indexes and ▼ on odd ones,
        /// starting with ▲. For example, Cost 3 gives ▲▼▲, and a Cost of 0 or less gives an empty
        /// string. It has no column and no backing field, so it is rebuilt on every read and relies
        /// on the Cost setter for notifications.
        /// </summary>
        public string CostText
        {
            get
            {
                var text = "";

                for (var i = 0; i < Cost; ++i)
                {
                    text += (i % 2 == 0 ? "▲" : "▼");
                }
                return text;
            }
        }

        [Column("description")]
        public string Description
        {
            // The field holds the stored value and readers get it after GetResourceText, while the
            // setter compares against the stored value rather than the resolved one.
            get => GetResourceText(_description);
            set
            {
                if (string.Equals(_description, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _description = value;
                OnPropertyChanged();
            }
        }

        [Column("map_entry_key")]
        public string MapEntryKey
        {
            get => mapEntryKey;
            set
            {
                if (string.Equals(mapEntryKey, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                mapEntryKey = value;
                OnPropertyChanged();
            }
        }

        #endregion


        /// <summary>
        /// Emits one line each for the name, type and resolved description, in that order, and adds
        /// a second copy of the name only when repeatName is set.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var filterText = new StringBuilder();
            filterText.AppendLine(Name);
            filterText.AppendLine(Type);
            filterText.AppendLine(Description);

            if (repeatName)
            {
                filterText.AppendLine(Name);
            }
            return filterText.ToString();
        }

    }
}
