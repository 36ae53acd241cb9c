/*
 * Observable collection of materials whose header is the first item's category; reading it on an
 * empty group throws.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace EoWCompanion.Core.Model.Data
{
    public class MaterialGroup : ObservableCollection<Material>, IGroupHeader
    {
        public string Category => this.First().Category;

        public string HeaderKey => Category;
    }
}
