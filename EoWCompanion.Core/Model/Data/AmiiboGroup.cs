/*
 * Groups amiibos, counting only trackable ones as Children. Collection and HeaderKey come from the
 * first member, so reading them on an empty group throws.
 */
using System.Collections.Generic;
using System.Linq;

namespace EoWCompanion.Core.Model.Data
{
    public class AmiiboGroup : ProgressBaseGroup<Amiibo>, IGroupHeader
    {
        protected override IEnumerable<Amiibo> Children => this.Where(c => c.IsTrackable);
        
        public string Collection => this.First().Collection;

        public string HeaderKey => Collection;
    }
}
