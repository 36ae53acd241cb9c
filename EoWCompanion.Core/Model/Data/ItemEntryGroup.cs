/*
 * Groups item entries by the first entry's category and localizes it under
 * ItemEntryGroup_{Category}, which gives null when no such resource exists.
 */
using System.Collections.ObjectModel;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Resources;
using System.Linq;

namespace EoWCompanion.Core.Model.Data
{
    public class ItemEntryGroup : ObservableCollection<ItemEntry>
    {
        public string Category => this.First().Category;

        public string CategoryLocalized => AppResources.ResourceManager.GetString($"ItemEntryGroup_{Category}");
    }
}
