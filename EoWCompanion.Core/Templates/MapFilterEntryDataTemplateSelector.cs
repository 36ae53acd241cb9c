using EoWCompanion.Core.Model.Data;
using Xamarin.Forms;

namespace EoWCompanion.Core.Templates
{
    /// <summary>
    /// Picks the template of a map filter entry: the enable/disable-all entry, the region filter,
    /// the other special entries (a choice of values), or a plain on/off entry.
    /// </summary>
    public class MapFilterEntryDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultDataTemplate { get; set; }
        public DataTemplate RegionFilterDataTemplate { get; set; }
        public DataTemplate SetAllDataTemplate { get; set; }
        public DataTemplate SpecialDataTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // This is a direct cast, so an item that is not a MapFilterEntry throws
            // InvalidCastException.
            var entry = (MapFilterEntry)item;
            // The key checks come before IsSpecial, so these two keys get their own template even
            // when they are marked special.
            if (entry.Key == "set_all")
                return SetAllDataTemplate;
            if (entry.Key == "region_filter")
                return RegionFilterDataTemplate;
            return entry.IsSpecial ? SpecialDataTemplate : DefaultDataTemplate;
        }
    }
}
