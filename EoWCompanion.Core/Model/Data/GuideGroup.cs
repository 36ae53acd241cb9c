/*
 * Groups guides under their shared resolved group text, which also serves as the header key; both
 * read the first guide, so an empty group throws.
 */
using System.Collections.ObjectModel;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Resources;
using System.Linq;

namespace EoWCompanion.Core.Model.Data
{
    public class GuideGroup : ObservableCollection<Guide>, IGroupHeader
    {
        public string Group => this.First().Group;
        
        public string HeaderKey => Group;
    }
}
