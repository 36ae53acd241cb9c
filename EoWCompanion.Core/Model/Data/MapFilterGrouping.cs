using System.Linq;
using EoWCompanion.Core.Resources;
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    // Built by MapFilterGroupingDatabaseRepository from the map_filter_* tables; nothing of it is a column.
    public class MapFilterGrouping : BaseModel
    {
        [Ignore]
        public string TitleKey { get; private set; }

        /// <summary>
        /// Set with the group key, gives the group's display name
        /// </summary>
        [Ignore]
        public string Title
        {
            // The setter stores a key and the getter returns its translation, so reading Title
            // back returns the translation, not the stored key.
            get => AppResources.ResourceManager.GetString("MapFilterGrouping_" + TitleKey, AppResources.Culture) ?? TitleKey;
            set => TitleKey = value;
        }

        [Ignore]
        public bool ShowTitle { get; set; }

        [Ignore]
        public MapFilterEntry[] Entries { get; set; }

        /// <summary>
        /// False when Entries is null.
        /// </summary>
        [Ignore]
        public bool AllBooleanValues => Entries != null && Entries.All(e => !e.IsSpecial);

        /// <summary>
        /// Special entries keep their values. Entries must not be null here.
        /// </summary>
        public void SetCurrentValue(bool value)
        {
            foreach (var entry in Entries.Where(e => !e.IsSpecial))
            {
                entry.CurrentValue = value;
            }
        }
    }
}
